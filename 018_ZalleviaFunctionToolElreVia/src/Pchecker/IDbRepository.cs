using System.Collections.Generic;
using System.Collections.Specialized;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    /// <summary>
    /// Runs read statements on a database; one name/value collection per row.
    /// </summary>
    public interface IDbRepository
    {
        List<NameValueCollection> ExecuteReadStatement(string sql);
    }
}
