/*
 * Turns a query string into a list of typed options, keeping only the keys set, file, form, macro
 * and connection after lowercasing them. Each value of a kept key becomes one option, so a
 * repeated key yields several.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace obderio.Web {
    public struct QueryOption {
        public const string QueryTypeSet = "set";
        public const string QueryTypeFile = "file";
        public const string QueryTypeForm = "form";
        public const string QueryTypeMacro = "macro";
        public const string QueryTypeConnection = "connection";


        /// <summary>
        /// Maps each lowercased query key to its QueryType; any key not listed here is ignored.
        /// </summary>
        private static Dictionary<string, QueryType> QueryTypeDictionary = new Dictionary<string, QueryType> {
            { QueryTypeSet, QueryType.Set },
            { QueryTypeFile, QueryType.File },
            { QueryTypeForm, QueryType.Form },
            { QueryTypeMacro, QueryType.Macro },
            { QueryTypeConnection, QueryType.Connection }
        };


        public readonly QueryType Type;
        public readonly string Value;


        public QueryOption(QueryType type, string value) {
            Type = type;
            Value = value;
        }


        public static List<QueryOption> BuildListFromQueryString(NameValueCollection queryStringCollection) {
            var options = new List<QueryOption>();
            var optionPairs = new List<dynamic>();

            foreach (var rawKey in queryStringCollection.AllKeys) {
                // Null or empty keys are skipped before ToLower, which would throw on null.
                if (string.IsNullOrEmpty(rawKey)) {
                    continue;
                }

                var key = rawKey.ToLower();

                if (string.IsNullOrWhiteSpace(key) || !QueryTypeDictionary.ContainsKey(key)) {
                    continue;
                }

                var values = queryStringCollection.GetValues(key);

                if (values != null) {
                    optionPairs.AddRange(
                        values.Select(value => new { Key = key, Value = value })
                    );
                }
            }

            foreach (var optionPair in optionPairs) {
                // A blank value keeps the key name as the option's value and takes the enum's
                // default (zero) value as its type: "?Form=" gives (default, "form"), while
                // "?file=a.txt" gives (File, "a.txt").
                if (string.IsNullOrWhiteSpace(optionPair.Value)) {
                    options.Add(
                        new QueryOption(default(QueryType), optionPair.Key)
                    );
                } else {
                    options.Add(
                        new QueryOption(QueryTypeDictionary[optionPair.Key], optionPair.Value)
                    );
                }
            }

            return options;
        }
    }
}
