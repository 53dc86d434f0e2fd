/*
 * Narrows a supplier list to the items a search box should show. Unless showAll is set, an item
 * stays only if it passes the supplier-name rule, matches every search filter, and has display
 * text containing the typed block, ignoring case. The display text is the supplier name, its code
 * in parentheses and each filter's field=value pair. It is built in three static StringBuilders
 * that every call clears and reuses.
 */
using BomCalculator.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using BomCalculator.UserControls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using SystemInterop;

namespace ListFiltering
{
    /// <summary>
    /// Has no instance state; its only state is the three builders, which are shared by all calls.
    /// </summary>
    internal class ListItemFilter
    {
        /// <summary>
        /// Each FormattedSupplierName call overwrites all three builders, and only the verbose
        /// builder's text is returned.
        /// </summary>
        static StringBuilder builderTerse = new StringBuilder();
        static StringBuilder builderVerbose = new StringBuilder();
        static StringBuilder builderMedium = new StringBuilder();

        /// <summary>
        /// With showAll the caller's own list instance comes back; otherwise a new list is built.
        /// An empty block matches every item, because MatchesText uses IndexOf and finds an empty
        /// string at position 0.
        /// </summary>
        internal static IList<ListItem> GetSuppliersList(string block, IList<ListItem> supplierList, ComponentStorage.SearchFilter[] filters, string[] supplierNames, bool supplierExceptions, Boolean showAll)
        {
            if (showAll)
            {
                return supplierList;
            }
            return supplierList
                .Where(i => SupplierWithinFilters(i, supplierNames, supplierExceptions, filters)
                    && SystemApi.MatchesText(FormattedSupplierName(i, filters), block, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        private static bool SupplierWithinFilters(ListItem i, string[] supplierNames, bool supplierExceptions, ComponentStorage.SearchFilter[] filters)
        {
            // With no names given, every supplier passes. Otherwise Contains != supplierExceptions
            // keeps listed suppliers when supplierExceptions is false and unlisted ones when it is
            // true: names {"A"}, exceptions true, item "A" gives true != true, so the item is
            // dropped.
            bool named = supplierNames == null || supplierNames.Length == 0 || supplierNames.Contains(i.SupplierName) != supplierExceptions;
            // All is true for an empty filter array, so then only the name rule and the text match
            // decide.
            return named && filters.All(f => f.Matches(i));
        }

        /// <summary>
        /// Supplier name (terse), then its code (medium), then the filtered fields' values (verbose).
        /// </summary>
        private static string FormattedSupplierName(ListItem i, ComponentStorage.SearchFilter[] filters)
        {
            builderTerse.Clear().Append(i.SupplierName);
            // The medium text starts from the terse text: name "X", code "7" gives "X (7)", and a
            // filter on field Color whose value is Red then makes "X (7) Color=Red".
            builderMedium.Clear().Append(builderTerse).Append(" (").Append(i.SupplierCode).Append(')');
            builderVerbose.Clear().Append(builderMedium);
            foreach (ComponentStorage.SearchFilter f in filters)
            {
                builderVerbose.Append(' ').Append(f.Field).Append('=').Append(f.FieldValue(i));
            }
            return builderVerbose.ToString();
        }
    }
}
