/*
 * Pairs two key-value sequences, links and source, into one internal output object.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto;

internal class SourceMappingOutputDto
{
    public IEnumerable<KeyValuePair<string, string>> links { get; set; }

    public IEnumerable<KeyValuePair<string, string>> source { get; set; }

    public SourceMappingOutputDto(
        IEnumerable<KeyValuePair<string, string>> links,
        IEnumerable<KeyValuePair<string, string>> source
    )
    {
        // Both sequences are stored as given, with no copy or null check.
        this.links = links;
        this.source = source;
    }
}
