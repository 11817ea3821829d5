/*
 * Holds an org-structure unit: its validated name, optional text details, an optional SSO GUID and
 * the ids of its parent, child units and posts. Text fields are kept as plain strings and
 * converted on each get or set. Child and post id lists are changed only through the assign and
 * cancel methods, which ignore duplicates and missing ids, and are read back as copies.
 */
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Units
{
    public sealed class Unit : AggregateRoot
    {
        private string _name;
        private string _description;
        private string _code;
        private string _phone;
        private string _webPage;
        private readonly IList<int> _childUnitIds;
        private readonly IList<int> _postIds;

        public UnitName Name
        {
            // The cast runs UnitName.Create on every read, so a stored name that no longer
            // validates throws here.
            get { return (UnitName)_name; }
            set { _name = value; }
        }

        public Maybe<string> Description
        {
            get { return _description; }
            // Maybe.None is stored as null, and the getter turns null back into None.
            set { _description = value.GetValueOrDefault(); }
        }

        public Maybe<string> Code
        {
            get { return _code; }
            set { _code = value.GetValueOrDefault(); }
        }

        public Maybe<string> Phone
        {
            get { return _phone; }
            set { _phone = value.GetValueOrDefault(); }
        }

        public Maybe<string> WebPage
        {
            get { return _webPage; }
            set { _webPage = value.GetValueOrDefault(); }
        }

        public Guid? SSOGuid { get; set; }

        public int? ParentUnitId { get; private set; }

        /// <summary>
        /// ToList returns a new copy each call, so changes to the returned list never reach
        /// _childUnitIds.
        /// </summary>
        public IReadOnlyList<int> ChildUnitIds => _childUnitIds.ToList();

        public IReadOnlyList<int> PostIds => _postIds.ToList();

        public Unit(UnitName name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            _childUnitIds = new List<int>();
            _postIds = new List<int>();
        }

        /// <summary>
        /// Idempotent: assigning id 5 twice leaves a single 5 in the list.
        /// </summary>
        public void AssignChildUnit(int childUnitId)
        {
            if (_childUnitIds.Contains(childUnitId))
            {
                return;
            }
            _childUnitIds.Add(childUnitId);
        }

        public void CancelChildUnit(int childUnitId)
        {
            // Removing an id that is not present does nothing.
            _ = _childUnitIds.Remove(childUnitId);
        }

        public void AssignPost(int postId)
        {
            if (_postIds.Contains(postId))
            {
                return;
            }
            _postIds.Add(postId);
        }

        public void CancelPost(int postId)
        {
            _ = _postIds.Remove(postId);
        }
    }
}
