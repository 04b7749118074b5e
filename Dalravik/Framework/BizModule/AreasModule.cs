using System;
using System.Collections.Generic;
using System.Data;
using Dalravik.DB.Entity;

namespace Dalravik.Framework.BizModule
{
    public class AreasModule : BizModule
    {
        public Areas GetArea(int areaID)
        {
            throw new NotImplementedException();
        }

        public IList<Areas> GetAreaList(int level)
        {
            throw new NotImplementedException();
        }

        public IList<Areas> GetAreaList(int level, int parentID)
        {
            throw new NotImplementedException();
        }

        public DataSet GetUserAreaDetail(int areaID)
        {
            throw new NotImplementedException();
        }
    }
}
