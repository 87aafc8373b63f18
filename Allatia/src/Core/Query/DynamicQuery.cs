using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Text;
using System.Reflection;

namespace ALLATIA.Core.Query
{
    /// <summary>
    /// A class to represent complex dynamic LINQ queries over a list.  
    /// The user typically creates a listview control and sets the DataSource to the DynQuery Items.
    /// Then the user passes in values to this class in the form of a Linq search query 
    /// (as opposed to creating expressions programmatically using Linq conditionals).  
    /// Then Linq interprets the query to build an expression to find values in the listview control.  
    /// </summary>
    /// <typeparam name="T">any type</typeparam>
    public class DynamicQuery<T>
    {
        private List<T> m_OrigList = new List<T>();
        /// <summary>
        /// A member which keeps the original list.
        /// </summary>
        public List<T> OriginalList
        {
            get { return m_OrigList; }
        }

        private List<T> Items = new List<T>();

        private void FillList(List<T> theList)
        {
            for (int k = Items.Count - 1; k >= 0; k--)
                Items.RemoveAt(k);

            foreach (T item in theList)
                Items.Add(item);
        }

        /// <summary>
        /// Select a list of objects from List of T, using Linq, with a search criteria, Where.
        /// </summary>
        /// <param name="Filter">A Linq query string</param>
        /// <param name="itemList">The list to filter</param>
        /// <returns></returns>
        public List<T> DoFilter(string Filter, List<T> itemList)
        {
            List<T> theItemList = itemList;

            if (string.IsNullOrWhiteSpace(Filter))
                return itemList;

            IQueryable<T> qbase = theItemList.AsQueryable();

            List<T> foundList = new List<T>();
            int numCompleted = 0;

            // The "or" keyword must be in form "XXX or YYY". Otherwise Linq will interpret "or" as a property.
            string[] orTokens = new string[] { " or " };
            // Splitting on the literal " or " means an "or" with no spaces around it, or written
            // in capitals, stays inside one query and is read as part of the value or as a
            // property name.
            string[] queries = Filter.Split(orTokens, StringSplitOptions.None);
            char[] separators = { '>', '<', '=' };
            char[] spacesep = { ' ' };

            string prevProperty = "";
            Type propType = null;

            StringBuilder sb = new StringBuilder();

            int totalQueries = queries.Count();

            foreach (string qry in queries)
            {
                numCompleted++;

                // The first '>', '<' or '=' marks where the property name ends. Only queries
                // without one fall back to "contains", and a query with neither is skipped.
                int ich = qry.IndexOfAny(separators);
                if (ich < 0)
                {
                    ich = qry.IndexOf("contains");
                    if (ich < 0)
                        continue;
                }

                // Pull the Property name out, and then put it back without spaces
                string property = qry.Substring(0, ich);
                property = property.Replace(" ", "");

                // Spaces inside the property name are removed, so "grid name = x" becomes
                // "gridname = x". Matching is case-sensitive apart from the first letter, which is
                // upper-cased below.
                // An operator written with no space before the value, as in "height>10", gets
                // one here.
                string rest = qry.Substring(ich);
                int opLen = rest.Length - rest.TrimStart(separators).Length;
                if (opLen > 0 && opLen < rest.Length && rest[opLen] != ' ')
                    rest = rest.Insert(opLen, " ");
                string query = property + " " + rest;

                // separate 'query' into token strings. In most cases, 3 tokens, i.e, (1) Property, (2) Operator, (3) Value
                string[] tokens = query.Split(spacesep);
                if (tokens.Length < 3)
                    continue;
                // Any tokens after the third are joined back into the value, so a value with
                // spaces like "North Ridge" stays one token. A query with no value is skipped.
                if (tokens.Length > 3)
                {
                    for (int k = 3; k < tokens.Length; k++)
                        tokens[2] += " " + tokens[k];
                }

                string curProperty = tokens[0][0].ToString().ToUpper() + tokens[0].Substring(1);
                // The property type is looked up only when the property changes from the last
                // one found. A failed lookup skips the query and is tried again by the next query.
                if (curProperty != prevProperty)
                {
                    // The type comes from the first item alone, so a null or empty list, or a null
                    // first item, skips the lookup.
                    if (null == theItemList || theItemList.Count() == 0 || null == theItemList[0])
                        continue;

                    PropertyInfo pi = theItemList[0].GetType().GetProperty(curProperty);
                    if (null == pi)
                        continue;

                    propType = pi.PropertyType;
                    prevProperty = curProperty;
                }

                bool bContains = string.Compare(tokens[1], "contains", true) == 0;

                string delimiter = "\"";
                // Only string values are wrapped in double quotes. Numbers and other types go into
                // the expression bare, and "contains" is refused for them.
                if (propType != typeof(string))
                {
                    if (bContains)
                    {
                        MessageBox.Show("The keyword 'contains' can only be used for strings.");
                        continue;
                    }
                    delimiter = "";
                }

                if (sb.Length > 0)
                    sb.Append(" OR ");

                if (bContains)
                {
                    sb.Append(curProperty + ".Contains(" + delimiter + tokens[2] + delimiter + ")");
                }
                else
                    sb.Append(curProperty + tokens[1] + delimiter + tokens[2] + delimiter);

                // Call linq on sb every 100 queries, or when the end of the queue is reached.
                if (numCompleted % 101 >= 100 || numCompleted >= totalQueries)
                {
                    var query2 = DynamicQueryableExtensions.Where(qbase, sb.ToString());

                    // Combine filters
                    if (foundList.Count == 0)
                        foundList.AddRange(query2);
                    else
                    {
                        // Later batches merge in only the items not already found, so an item
                        // matched by several batches appears once. List.Contains uses the type's
                        // Equals.
                        foreach (T item in query2)
                        {
                            if (!foundList.Contains(item))
                                foundList.Add(item);
                        }
                    }

                    sb.Clear();
                }
            }

            if (sb.Length > 0)
            {
                var query2 = DynamicQueryableExtensions.Where(qbase, sb.ToString());

                if (foundList.Count == 0)
                    foundList.AddRange(query2);
                else
                {
                    foreach (T item in query2)
                    {
                        if (!foundList.Contains(item))
                            foundList.Add(item);
                    }
                }

                sb.Clear();
            }

            // Items is refilled in place rather than replaced, so anything already holding that
            // list keeps the same instance.
            FillList(foundList);
            return foundList;
        }

    }
}
