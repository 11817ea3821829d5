/*
 * Decides whether two unit-or-post records match on their name, parent department id, description,
 * code, phone and web page. Equals and GetHashCode read the same six values, each normalised by
 * the same GetValueOrEmpty call, so records that compare equal also hash equal, as hash-based sets
 * and Distinct require.
 */
using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using UnitOrPostDAO = Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO.UnitOrPostDao;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Units
{
    public sealed class UnitDaoComparer : IEqualityComparer<UnitOrPostDAO>
    {
        public bool Equals(UnitOrPostDAO x, UnitOrPostDAO y)
        {
            // Two nulls are equal, while a null and a non-null are not.
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // Name is normalised with GetValueOrEmpty(true) and the other text fields with false;
            // the hash below must use the same arguments for each field.
            return  x.Name.GetValueOrEmpty(true)            == y.Name.GetValueOrEmpty(true) &&
                    x.DepartmentParentId                    == y.DepartmentParentId &&
                    x.Description.GetValueOrEmpty(false)    == y.Description.GetValueOrEmpty(false) &&
                    x.Code.GetValueOrEmpty(false)           == y.Code.GetValueOrEmpty(false) &&
                    x.Phone.GetValueOrEmpty(false)          == y.Phone.GetValueOrEmpty(false) &&
                    x.WebPage.GetValueOrEmpty(false)        == y.WebPage.GetValueOrEmpty(false);
        }

        public int GetHashCode(UnitOrPostDAO obj)
        {
            if (obj == null)
            {
                // A null record hashes to 0, which matches Equals treating two nulls as equal.
                return 0;
            }

            return HashCode.Combine(obj.Name.GetValueOrEmpty(true),
                                    obj.DepartmentParentId,
                                    obj.Description.GetValueOrEmpty(false),
                                    obj.Code.GetValueOrEmpty(false),
                                    obj.Phone.GetValueOrEmpty(false),
                                    obj.WebPage.GetValueOrEmpty(false));
        }
    }
}
