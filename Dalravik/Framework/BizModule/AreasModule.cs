/*
 * Reads rows of the Areas table by id, by level, or by level and parent through DbHelper, and
 * builds a province-and-city lookup for a given area.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Access;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class AreasModule : BizModule
    {
        public Areas GetArea(int areaID)
        {
            return DbHelper.First<Areas>("SELECT AreaID, AreaName, AreaLevel, ParentID FROM Areas WHERE AreaID = @p0", areaID);
        }

        public IList<Areas> GetAreaList(int level)
        {
            return DbHelper.List<Areas>("SELECT AreaID, AreaName, AreaLevel, ParentID FROM Areas WHERE AreaLevel = @p0 ORDER BY AreaID", level);
        }

        public IList<Areas> GetAreaList(int level, int parentID)
        {
            return DbHelper.List<Areas>("SELECT AreaID, AreaName, AreaLevel, ParentID FROM Areas WHERE AreaLevel = @p0 AND ParentID = @p1 ORDER BY AreaID", level, parentID);
        }

        public DataSet GetUserAreaDetail(int areaID)
        {
            // Tables[0] the provinces, Tables[1] the cities of the province of areaID (of the first province when there is no such area);
            // AreaDetail is the name with its province's.
            Areas area = GetArea(areaID);
            // Climbs parent links until a level-1 area is reached, for example district (3) to
            // city (2) to province (1). A missing parent row ends the loop with area set to null.
            while (area != null && area.AreaLevel > 1)
            {
                area = GetArea(area.ParentID);
            }
            // The LEFT JOIN keeps areas whose parent row is missing, and CONCAT_WS skips the NULL
            // parent name, leaving only the area's own name.
            string select = "SELECT a.AreaID, a.AreaName, a.AreaLevel, a.ParentID, CONCAT_WS(' ', p.AreaName, a.AreaName) AS AreaDetail FROM Areas a LEFT JOIN Areas p ON p.AreaID = a.ParentID ";
            // Both SELECTs run in one batch, which yields two tables. The fallback takes the
            // lowest-id province and throws ArgumentOutOfRangeException when no level-1 area
            // exists.
            return DbHelper.GetDataSet(select + "WHERE a.AreaLevel = 1 ORDER BY a.AreaID; " + select + "WHERE a.AreaLevel = 2 AND a.ParentID = @p0 ORDER BY a.AreaID",
                area != null ? area.AreaID : GetAreaList(1)[0].AreaID);
        }
    }
}
