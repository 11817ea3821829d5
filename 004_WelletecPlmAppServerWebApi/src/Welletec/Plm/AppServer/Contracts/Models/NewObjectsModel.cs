/*
 * Plain data carrier with a type name, product, state name, a project flag and an optional Guid
 * that may stay null.
 */
using System;

namespace Welletec.Plm.AppServer.Contracts.Models
{
    public class NewObjectsModel
    {
        public string TypeName { get; set; }

        public string Product { get; set; }

        public string StateName { get; set; }

        public bool IsProject { get; set; }

        public Guid? Guid { get; set; }
    }
}
