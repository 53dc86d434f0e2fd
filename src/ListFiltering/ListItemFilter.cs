using BomCalculator.Data;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using BomCalculator.UserControls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace ListFiltering
{
    /// <summary>
    /// Builds the supplier list shown to the user from search filters and supplier names.
    /// </summary>
    internal class ListItemFilter
    {
        /// <summary>
        /// These builders are static and shared by every call, so concurrent use from more than one
        /// thread would interleave their text.
        /// </summary>
        static StringBuilder builderTerse = new StringBuilder();
        static StringBuilder builderVerbose = new StringBuilder();
        static StringBuilder builderMedium = new StringBuilder();

        internal static IList<ListItem> GetSuppliersList(string block, IList<ListItem> supplierList, ComponentStorage.SearchFilter[] filters, string[] supplierNames, bool supplierExceptions, Boolean showAll)
        {
            // Always returns null whatever filters or showAll flag are passed.
            return null;
        }

        private static bool SupplierWithinFilters(ListItem i, string[] supplierNames, ComponentStorage.SearchFilter[] filters)
        {
            // Always true, so no supplier is excluded by the filters.
            return true;
        }

        private static string FormattedSupplierName(ListItem i, ComponentStorage.SearchFilter[] filters)
        {
            return null;
        }
    }
}
