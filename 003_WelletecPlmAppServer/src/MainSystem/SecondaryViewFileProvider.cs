using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Содержимое вторичных видов документов и связей, хранимое в базе данных (<see cref="SecondaryViewSystem"/>);
   /// представление бизнес-объекта — ревизия вида его версии.
   /// </summary>
   internal class SecondaryViewFileProvider : ISecondaryViewFileProvider
   {
      private readonly SecondaryViewSystem _views;

      public SecondaryViewFileProvider( SecondaryViewSystem views )
      {
         _views = views;
      }

      /// <summary> Содержимое ревизии вида (или аннотации) file.Id; ревизия без содержимого — ошибка. </summary>
      public Task<Stream> GetContent( PdmSecondaryViewFile file, CancellationToken cancellation )
      {
         byte[] content = _views.GetContent( file.Id ) ?? Error.ThrowCantExtractFile( file.Path?.ToString() );
         return Task.FromResult<Stream>( new MemoryStream( content, false ) );
      }

      public Task<Stream> GetBoContent( PdmSecondaryViewFile file, CancellationToken cancellation ) => GetContent( file, cancellation );

      /// <summary> Содержимое вида связи file.Id; вид без содержимого — ошибка. </summary>
      public Task<Stream> GetLinkContent( PdmSecondaryViewFile file, CancellationToken cancellation )
      {
         byte[] content = _views.GetLinkContent( file.Id ) ?? Error.ThrowCantExtractFile( file.Path?.ToString() );
         return Task.FromResult<Stream>( new MemoryStream( content, false ) );
      }
   }
}
