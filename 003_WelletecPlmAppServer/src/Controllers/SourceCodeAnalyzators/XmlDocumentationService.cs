/*
 * Reads the XML documentation file generated for the assembly holding WebApi.AssemblyReference and
 * turns its member entries into HTML fragments. LoadDocumentation fills a static dictionary once,
 * keyed by documentation IDs such as "M:Ns.Type.Method(System.Int32)". GetDocumentation builds the
 * same kind of ID from a reflected method or property and looks it up. FormatNodes walks child
 * nodes recursively and maps tags such as para, c, see and list to HTML; lists and tables go to
 * helper methods, and NormalizeText collapses whitespace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators;

public static class XmlDocumentationService
{
    /// <summary>
    /// Written only inside the lock during the single load, then read without locking.
    /// </summary>
    private static readonly Dictionary<string, MemberDocumentation> _docs = new();
    private static readonly object _lock = new();
    /// <summary>
    /// Set in finally, so a missing file or a parse error still counts as loaded and no retry
    /// happens while the process runs.
    /// </summary>
    private static bool _isLoaded = false;

    public static void LoadDocumentation()
    {
        // Double-checked: the outer test skips the lock after loading, and the inner one stops a
        // thread that waited on the lock from loading again.
        if (_isLoaded) return;
        
        lock (_lock)
        {
            if (_isLoaded) return;
            
            try
            {
                var targetAssembly = typeof(WebApi.AssemblyReference).Assembly;
                // The file name is the part of the assembly's full name before the first comma
                // plus ".xml", looked up in the application base directory.
                var xmlPath = Path.Combine(AppContext.BaseDirectory, targetAssembly.FullName.Split(',')[0] + ".xml");
                
                if (!File.Exists(xmlPath))
                {
                    return;
                }
                
                XDocument xml = XDocument.Load(xmlPath);

                foreach (var member in xml.Descendants("member"))
                {
                    var name = member.Attribute("name")?.Value;
                    // Entries without a name attribute cannot be looked up, so they are skipped.
                    if (string.IsNullOrEmpty(name))
                    {
                        continue;
                    }
                    
                    var returnsElement = member.Element("returns");
                    var doc = new MemberDocumentation
                    {
                        Summary = FormatElementContent(member.Element("summary")),
                        Remarks = FormatElementContent(member.Element("remarks")),
                        Returns = FormatElementContent(returnsElement)
                    };

                    foreach (var param in member.Elements("param"))
                    {
                        var pName = param.Attribute("name")?.Value;
                        // A param with an empty name or empty formatted text is left out of
                        // Parameters.
                        var pDoc = FormatNodes(param.Nodes());
                        
                        if (!string.IsNullOrEmpty(pName) && !string.IsNullOrEmpty(pDoc))
                        {
                            doc.Parameters[pName] = pDoc;
                        }
                    }

                    // A repeated name overwrites the earlier entry.
                    _docs[name] = doc;
                }
            }
            catch
            {
                // Any exception ends loading and keeps the entries stored before it.
                return;
            }
            finally
            {
                _isLoaded = true;
            }
        }
    }

    private static string FormatElementContent(XElement? element)
    {
        if (element == null)
        {
            return "";
        }

        return FormatNodes(element.Nodes());
    }
    
    /// <summary>
    /// Only text and element nodes produce output; a tag not listed below contributes just its
    /// formatted inner content.
    /// </summary>
    private static string FormatNodes(IEnumerable<XNode> nodes)
    {
        var sb = new StringBuilder();
        
        foreach (var node in nodes)
        {
            if (node is XText textNode)
            {
                sb.Append(NormalizeText(textNode.Value));
                continue;
            }
            
            if (node is XElement element)
            {
                switch (element.Name.LocalName)
                {
                    case "list":
                        sb.Append(FormatListElement(element));
                        break;
                        
                    case "br":
                        sb.Append("<br>");
                        break;
                        
                    case "para":
                        sb.Append(FormatNodes(element.Nodes()));
                        // Each para is followed by two breaks, e.g. <para>A</para><para>B</para>
                        // gives "A<br><br>B<br><br>".
                        sb.Append("<br><br>");
                        break;
                        
                    case "c":
                        sb.Append("<code>");
                        sb.Append(FormatNodes(element.Nodes()));
                        sb.Append("</code>");
                        break;
                        
                    case "em":
                        sb.Append("<em>");
                        sb.Append(FormatNodes(element.Nodes()));
                        sb.Append("</em>");
                        break;
                        
                    // Uses the element's own inner text first, then a langword wrapped in <code>,
                    // then the raw cref string with its prefix such as "T:" kept; if none of these
                    // is present, nothing is written.
                    case "see":
                        var cref = element.Attribute("cref")?.Value;
                        var langword = element.Attribute("langword")?.Value;
                        var inner = FormatNodes(element.Nodes());
                        
                        if (!string.IsNullOrEmpty(inner))
                        {
                            sb.Append(inner);
                        }
                        else if (!string.IsNullOrEmpty(langword))
                        {
                            sb.Append($"<code>{langword}</code>");
                        }
                        else if (!string.IsNullOrEmpty(cref))
                        {
                            sb.Append(cref);
                        }
                        break;
                        
                    // In bullet and number lists an item's term and description come out as
                    // <dt>/<dd> inside its <li>; table lists read these elements directly instead.
                    case "term":
                        sb.Append("<dt>");
                        sb.Append(FormatNodes(element.Nodes()));
                        sb.Append("</dt>");
                        break;
                        
                    case "description":
                        sb.Append("<dd>");
                        sb.Append(FormatNodes(element.Nodes()));
                        sb.Append("</dd>");
                        break;
                        
                    default:
                        sb.Append(FormatNodes(element.Nodes()));
                        break;
                }
            }
        }
        
        return sb.ToString();
    }
    
    private static string FormatListElement(XElement listElement)
    {
        // A list with no type attribute counts as bullet, and any type other than "table" or
        // "number" renders as an unordered list.
        var type = listElement.Attribute("type")?.Value ?? "bullet";
        var items = listElement.Elements("item").ToList();
        
        // Tables are handled before the empty check, so a table list with no items still produces
        // an empty table, with a header row if a listheader exists.
        if (type == "table")
        {
            return FormatTableList(listElement);
        }
        
        if (items.Count == 0)
        {
            return "";
        }
        
        var listTag = type == "number" ? "ol" : "ul";
        var sb = new StringBuilder();
        
        sb.Append($"<{listTag} style='margin-top:5px; margin-bottom:5px; padding-left:20px;'>");
        
        foreach (var item in items)
        {
            sb.Append("<li>");
            sb.Append(FormatNodes(item.Nodes()));
            sb.Append("</li>");
        }
        
        sb.Append($"</{listTag}>");
        
        return sb.ToString();
    }
    
    /// <summary>
    /// Builds a two-column table. All content of listheader is formatted into the first header
    /// cell, so a listheader holding term and description shows both as dt/dd there; the second
    /// header cell is a fixed caption.
    /// </summary>
    private static string FormatTableList(XElement listElement)
    {
        var sb = new StringBuilder();
        sb.Append("<table style='border-collapse:collapse; margin:5px 0;'>");
        
        var listHeader = listElement.Element("listheader");
        if (listHeader != null)
        {
            sb.Append("<thead><tr>");
            sb.Append("<th style='border:1px solid #ccc; padding:4px;'>");
            sb.Append(FormatNodes(listHeader.Nodes()));
            sb.Append("</th>");
            sb.Append("<th style='border:1px solid #ccc; padding:4px;'>Описание</th>");
            sb.Append("</tr></thead>");
        }
        
        sb.Append("<tbody>");
        
        foreach (var item in listElement.Elements("item"))
        {
            sb.Append("<tr>");
            
            var term = item.Element("term");
            var description = item.Element("description");
            
            // An item with term or description fills both cells and leaves the missing one empty;
            // an item with neither puts all its content into one cell spanning both columns.
            if (term != null || description != null)
            {
                sb.Append("<td style='border:1px solid #ccc; padding:4px; vertical-align:top;'>");
                sb.Append(term != null ? FormatNodes(term.Nodes()) : "");
                sb.Append("</td>");
                
                sb.Append("<td style='border:1px solid #ccc; padding:4px; vertical-align:top;'>");
                sb.Append(description != null ? FormatNodes(description.Nodes()) : "");
                sb.Append("</td>");
            }
            else
            {
                sb.Append("<td colspan='2' style='border:1px solid #ccc; padding:4px;'>");
                sb.Append(FormatNodes(item.Nodes()));
                sb.Append("</td>");
            }
            
            sb.Append("</tr>");
        }
        
        sb.Append("</tbody>");
        sb.Append("</table>");
        
        return sb.ToString();
    }
    
    /// <summary>
    /// Unifies line endings, turns each run of spaces and tabs into one space, trims leading space
    /// on every line, drops blank lines and joins the rest with &lt;br&gt;. E.g. "\n    Gets the\n
    /// value.\n  " becomes "Gets the&lt;br&gt;value."; one trailing space on a line survives.
    /// </summary>
    private static string NormalizeText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        
        text = text.Replace("\r\n", "\n").Replace("\r", "\n");
        string[] lines = text.Split('\n');
        
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = System.Text.RegularExpressions.Regex.Replace(lines[i], @"[ \t]+", " ").TrimStart();
        }
        
        text = string.Join("<br>", lines.Where(l => !string.IsNullOrWhiteSpace(l)));
        
        return text;
    }
    
    /// <summary>
    /// Loads on first use. Members that are neither methods nor properties, and members with no
    /// entry, get a new empty MemberDocumentation rather than null; a found entry is the cached
    /// instance itself.
    /// </summary>
    public static MemberDocumentation GetDocumentation(MemberInfo member)
    {
        LoadDocumentation();
        
        var memberName = BuildMemberName(member);
        if (string.IsNullOrEmpty(memberName))
        {
            return new MemberDocumentation();
        }
        
        return _docs.TryGetValue(memberName, out var doc) ? doc : new MemberDocumentation();
    }

    /// <summary>
    /// Methods become "M:Type.Name(params)", with the parentheses left out when there are no
    /// parameters, and properties become "P:Type.Name". E.g. Save(ref int x, string[] y) on Ns.Repo
    /// gives "M:Ns.Repo.Save(System.Int32@,System.String[])".
    /// </summary>
    private static string? BuildMemberName(MemberInfo member)
    {
        if (member is MethodInfo method)
        {
            var typeName = method.DeclaringType?.FullName ?? "";
            var methodName = method.Name;
            var paramTypes = method.GetParameters();
            
            if (paramTypes.Length == 0)
            {
                return $"M:{typeName}.{methodName}";
            }
            
            var paramsStr = new List<string>();
            foreach (var p in paramTypes)
            {
                var type = p.ParameterType;
                string typeStr;
                
                if (type.IsByRef)
                {
                    typeStr = GetDocTypeName(type.GetElementType()!) + "@";
                }
                else
                {
                    typeStr = GetDocTypeName(type);
                }
                
                paramsStr.Add(typeStr);
            }
            
            return $"M:{typeName}.{methodName}({string.Join(",", paramsStr)})";
        }
        
        if (member is PropertyInfo property)
        {
            var typeName = property.DeclaringType?.FullName ?? "";
            var propName = property.Name;
            return $"P:{typeName}.{propName}";
        }
        
        return null;
    }

    /// <summary>
    /// Writes a parameter type in the documentation ID format, e.g. "System.Nullable{System.Int32}".
    /// </summary>
    private static string GetDocTypeName(Type type)
    {
        if (type.IsArray)
        {
            var rank = type.GetArrayRank();
            // Multi-dimensional arrays get one "0:" per dimension, e.g. int[,] gives
            // "System.Int32[0:,0:]".
            var suffix = rank == 1 ? "[]" : "[" + string.Join(",", Enumerable.Repeat("0:", rank)) + "]";
            return GetDocTypeName(type.GetElementType()!) + suffix;
        }

        if (type.IsGenericParameter)
        {
            // Method type parameters are written as ``n and type type parameters as `n, where n is
            // the zero-based position; e.g. T in Foo<T>(T x) gives "``0".
            return (type.DeclaringMethod != null ? "``" : "`") + type.GenericParameterPosition;
        }

        if (type.IsGenericType)
        {
            // The `n arity suffix is cut from the definition's name, and the arguments are
            // formatted recursively inside braces; e.g. Dictionary<string, List<int>> gives
            // "System.Collections.Generic.Dictionary{System.String,System.Collections.Generic.List{System.Int32}}".
            var def = type.GetGenericTypeDefinition();
            var name = def.FullName ?? def.Name;
            var tick = name.IndexOf('`');
            if (tick >= 0)
            {
                name = name.Substring(0, tick);
            }
            return name.Replace('+', '.') + "{" + string.Join(",", type.GetGenericArguments().Select(GetDocTypeName)) + "}";
        }

        // The '+' between nested type names becomes '.', e.g. Outer+Inner gives Outer.Inner.
        return (type.FullName ?? type.Name).Replace('+', '.');
    }
}
