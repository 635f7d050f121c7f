/*
 * Holds one named SQL query with its id and category, plus a nested category type. The
 * constructors chain so that the defaults of zero ids and empty strings are set first and then
 * overwritten. ValidateQuery is the gate the editor form calls before adding or updating a query
 * in storage.
 */
using System.ComponentModel;

namespace Meldator
{
    public class CDynamicSqlQuery
    {
        [Browsable(false)]
        public int QueryId { get; set; }
        [Browsable(false)]
        public string Query { get; set; }

        [Browsable(false)]
        public int CategoryId { get; set; }

        public string Name { get; set; }

        // ctor
        public CDynamicSqlQuery()
        {
            QueryId = 0;
            Name = "";
            Query = "";
            CategoryId = 0;
        }

        public CDynamicSqlQuery(string sName, string sQuery)
            : this()
        {
            Name = sName;
            Query = sQuery;
        }

        /// <summary>
        /// Copies Name, Query and QueryId; CategoryId keeps the default 0 from this().
        /// </summary>
        public CDynamicSqlQuery(CDynamicSqlQuery DynamicSqlQuery)
            : this(DynamicSqlQuery.Name,
                   DynamicSqlQuery.Query)
        {
            QueryId = DynamicSqlQuery.QueryId;
        }

        // A query category, shown by its description
        public class SqlQueryCategory
        {
            public int Id { get; set; }
            public string Description { get; set; }

            public SqlQueryCategory(int nId, string sDesc)
            {
                Id = nId;
                Description = sDesc;
            }

            public SqlQueryCategory()
            {

            }

            /// <summary>
            /// Any code that formats a category as text gets its description.
            /// </summary>
            public override string ToString()
            {
                return Description;
            }
        }

        /// <summary>
        /// Checks run in order and the first failure is returned: for example, the name "my query"
        /// passes the empty check but fails on the space, and a query of only spaces fails because
        /// it is trimmed before comparing.
        /// </summary>
        public bool ValidateQuery(out string sError)
        {
            sError = string.Empty;

            if (Name == string.Empty)
            {
                sError = "This query requires a name.";
                return false;
            }

            if (Name.Contains(" "))
            {
                sError = "Query names cannot contains spaces.";
                return false;
            }

            if (Query.Trim() == string.Empty)
            {
                sError = "Queries cannot be empty.";
                return false;
            }

            return true;
        }
    }
}
