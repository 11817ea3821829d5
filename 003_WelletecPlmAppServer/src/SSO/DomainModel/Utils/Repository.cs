using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Utils
{
   /// <summary>
   /// The base of the SSO model's repositories: they read through the unit of work and refresh the metadata cache
   /// after they write.
   /// </summary>
   public abstract class Repository<T> where T : AggregateRoot
   {
      protected readonly UnitOfWork _unitOfWork;
      protected readonly MetaCacheSystem _metaCache;

      protected Repository(UnitOfWork unitOfWork, MetaCacheSystem metaCache)
      {
         _unitOfWork = unitOfWork ?? throw new ArgumentNullException(nameof(unitOfWork));
         _metaCache = metaCache;
      }

      public abstract T GetById(int id);

      protected static void MapIdToEntity(int id, T entity)
      {
         entity.Id = id;
      }

      /// <summary> The ids of the new state that the stored state lacks (to assign). </summary>
      protected static List<int> GetAddedIds(IEnumerable<int> storedIds, IEnumerable<int> newIds) => newIds.Except(storedIds).ToList();

      /// <summary> The ids of the stored state that the new state lacks (to cancel). </summary>
      protected static List<int> GetDeletedIds(IEnumerable<int> storedIds, IEnumerable<int> newIds) => storedIds.Except(newIds).ToList();
   }
}
