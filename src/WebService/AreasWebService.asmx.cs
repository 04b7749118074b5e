/*
 * Script-callable web service that returns area data for cascading province, city and district
 * selectors, wrapped in AnonymousTypeContainer; levels 1, 2 and 3 are province, city and district.
 * GetAreaLevelData takes any area id and resolves the selected area at each level plus the sibling
 * list for each level. If the id is unknown, it falls back to the first province and that
 * province's first city and district. GetAreas returns one level's children, and GetAreaDetail and
 * BindAreasList both return GetUserAreaDetail data, BindAreasList reshaping it into province and
 * city lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;

namespace ElroVia.WebService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
     [System.Web.Script.Services.ScriptService]
    public class AreasWebService : System.Web.Services.WebService
    {
        /// <summary>
        /// 获取地区列表
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        [WebMethod]
        public AnonymousTypeContainer GetAreas(int parentID, int level)
        {
            AreasModule moduleAreas = new AreasModule();
            // GetAreaList takes the level first and the parent second, the reverse of this
            // method's parameter order.
            IList<Areas> list = moduleAreas.GetAreaList(level, parentID);

            return new AnonymousTypeContainer(list);
        }
        /// <summary>
        /// 获取地区的三级数据
        /// </summary>
        /// <param name="areaID"></param>
        /// <returns></returns>
        [WebMethod]
        public AnonymousTypeContainer GetAreaLevelData(int areaID)
        {
            // The province list is always the full level-1 list, whatever areaID names.
            AreasModule moduleAreas = new AreasModule();
            //省份数据列表
            IList<Dalravik.DB.Entity.Areas> listPro = moduleAreas.GetAreaList(1);
            //城市数据列表
            IList<Dalravik.DB.Entity.Areas> listCity = new Collection<Dalravik.DB.Entity.Areas>();
            IList<Dalravik.DB.Entity.Areas> listDistrict = new Collection<Dalravik.DB.Entity.Areas>();
            Dalravik.DB.Entity.Areas areaPro = null;
            Dalravik.DB.Entity.Areas areaCity = null;
            Dalravik.DB.Entity.Areas areaDistrict = null;
            //获取areaId对应的区域对象
            Dalravik.DB.Entity.Areas areas = moduleAreas.GetArea(areaID);
            // An unknown areaID selects the first province, then that province's first city, then
            // that city's first district; each step runs only if the previous one found something.
            if (areas == null)
            {
                //选择的区域ID有问题那么获取第一个省份对应的数据
                areaPro = listPro.FirstOrDefault();
                // 该省份下的城市列表
                if (areaPro != null)
                {
                    //城市数据列表
                    listCity = moduleAreas.GetAreaList(2, areaPro.AreaID);
                    // 该城市下的地区列表
                    areaCity = listCity.FirstOrDefault();
                }
                // With no city, listDistrict stays an empty collection and no district is
                // selected.
                if (areaCity != null)
                {
                    //区域数据列表
                    listDistrict = moduleAreas.GetAreaList(3, areaCity.AreaID);
                    // 该区域下的地址列表
                    areaDistrict = listDistrict.FirstOrDefault();
                }
            }
            else
            {
                // 根据不同的地区级别分别获取该级别未选省市对应的地区数据
                switch (areas.AreaLevel)
                {
                    // For a province, the city list is the province's children and the first city
                    // becomes selected, followed by that city's first district.
                    case 1://做级客户端提交的地区 应该是省份地区
                        //当前地区联动数据--设置select当前选项
                        areaPro = areas;//省
                        // 该省份下的城市列表
                        listCity = moduleAreas.GetAreaList(2, areaPro.AreaID);
                        //当前市
                        areaCity = listCity.FirstOrDefault();
                        // A province without cities leaves listDistrict empty and the district
                        // selection at 0.
                        if (areaCity != null)
                        {
                            //区域数据列表
                            listDistrict = moduleAreas.GetAreaList(3, areaCity.AreaID);
                            // 该区域下的地址列表
                            areaDistrict = listDistrict.FirstOrDefault();
                        }
                        break;
                    // For a city, the province is its parent, the city list is that province's
                    // children, and the district list is the city's children. For example, city
                    // 110 under province 11 gives the cities of 11 and the districts of 110, with
                    // the first district selected.
                    case 2://客户端提交的是市列表
                        //当前地区联动数据--设置select当前选项
                        areaCity = areas;
                        //获取此市所属的省份
                        areaPro = moduleAreas.GetArea(areaCity.ParentID);
                        //省份所属的城市列表
                        listCity = moduleAreas.GetAreaList(2, areaPro.AreaID);

                        //区域数据列表
                        listDistrict = moduleAreas.GetAreaList(3, areaCity.AreaID);
                        // Null when the city has no districts, which is reported as hidDistrictID
                        // 0.
                        areaDistrict = listDistrict.FirstOrDefault();
                        break;

                    // For a district, the parent is its city and the city's parent is the
                    // province; the district list is the city's children and the city list is the
                    // province's children.
                    case 3://客户端提交的区是地区列表
                        //当前地区联动数据--设置select当前选项
                        areaDistrict = areas;
                        // 区列表
                        listDistrict = moduleAreas.GetAreaList(3, areaDistrict.ParentID);
                        //当前市
                        areaCity = moduleAreas.GetArea(areaDistrict.ParentID);
                        //市列表
                        listCity = moduleAreas.GetAreaList(2, areaCity.ParentID);
                        //区域对应的省份
                        areaPro = moduleAreas.GetArea(areaCity.ParentID);
                        break;
                    // Any other level leaves every selection null and the lists at their initial
                    // values.
                    default:
                        break;
                }

            }
            // hidProID reads areaPro without a null check, so a province must have been resolved
            // by this point; city and district are reported as 0 when none is selected.
            var data = new
            {
                hidProID = areaPro.AreaID,
                proList = listPro,
                hidCityID = areaCity != null ? areaCity.AreaID : 0,
                cityList = listCity,
                hidDistrictID = areaDistrict != null ? areaDistrict.AreaID : 0,
                districtList = listDistrict

            };
            return new AnonymousTypeContainer(data);
        }
        [WebMethod]
        public AnonymousTypeContainer GetAreaDetail(int areaID)
        {
            AreasModule moduleAreas = new AreasModule();
            // Returns the DataSet exactly as the module builds it, unlike BindAreasList, which
            // reshapes it.
            DataSet ds = moduleAreas.GetUserAreaDetail(areaID);
            return new AnonymousTypeContainer(ds);
        }

        [WebMethod]
        public AnonymousTypeContainer BindAreasList(int areaID)
        {
            AreasModule moduleAreas = new AreasModule();
            DataSet ds = moduleAreas.GetUserAreaDetail(areaID);

            StringBuilder strAreas = new StringBuilder();
            // The (int) casts require AreaID and ParentID to be non-null Int32 columns; any other
            // type throws InvalidCastException. AreaLevel is sent as a string.
            var proList = from dr in ds.Tables[0].AsEnumerable()
                          select new
                          {
                              AreaID = (int)dr["AreaID"],
                              AreaName = dr["AreaName"].ToString(),
                              AreaLevel = dr["AreaLevel"].ToString(),
                              ParentID = (int)dr["ParentID"],
                              AreaDetail = dr["AreaDetail"].ToString(),
                          };
            //获取省份以后默认获取左一个省份的城市
            var cityList = from dr in ds.Tables[1].AsEnumerable()
                           select new
                           {
                               // Table 1 is read with the same column layout as table 0.
                               AreaID = (int)dr["AreaID"],
                               AreaName = dr["AreaName"].ToString(),
                               AreaLevel = dr["AreaLevel"].ToString(),
                               ParentID = (int)dr["ParentID"],
                               AreaDetail = dr["AreaDetail"].ToString()
                           };


            // proList and cityList are deferred LINQ queries over the DataSet, so their rows are
            // produced only when something enumerates them.
            var list = new
            {
                proInfo = proList,
                cityInfo = cityList
            };
            return new AnonymousTypeContainer(list);
        }
    }
}
