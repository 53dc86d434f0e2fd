/*
 * Holds one supplier's price for a stock code, with up to ten quantity breaks each paired with a
 * cost, and keeps these rows in a FileDb table under the user's application data folder. The
 * stored columns come by reflection from the public settable properties, so ToRecord,
 * FillFromRecord, CopyFrom and IsSameAs all walk the same Fields list, and a new public settable
 * property becomes a column. Every static read or write opens the table afresh at the current
 * FileName. Save runs Validate first, which loads the whole table to check for a clash with
 * another row, then adds the row when ID is 0 or updates it by ID otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using FileDbNs;

namespace BomCalculator.Data
{
	public class PriceDTO
	{
		private int id;

		private string stockCode;

		private string supplierName;

		private string supplierPartCode;

		private string supplierFlag;

		private string productUrl;

		private string currency;

		private string packaging;

		private float? packSize;

		private float? packIncrement;

		private float? min;

		private float? costPerQty;

		private float? unitMultiplier;

		private float? supplierQty;

		private DateTime? priceDate;

		private DateTime? lastUpdated;

		private decimal? fees;

		private int? leadTime;

		private string notes;

		private float? qty1;

		private float? qty2;

		private float? qty3;

		private float? qty4;

		private float? qty5;

		private float? qty6;

		private float? qty7;

		private float? qty8;

		private float? qty9;

		private float? qty10;

		private decimal? cost1;

		private decimal? cost2;

		private decimal? cost3;

		private decimal? cost4;

		private decimal? cost5;

		private decimal? cost6;

		private decimal? cost7;

		private decimal? cost8;

		private decimal? cost9;

		private decimal? cost10;

		private decimal? unitPrice;

		private decimal? minCost;

		/// <summary>
		/// Read on every OpenTable call, so setting FileName moves all later loads and saves to the
		/// new file.
		/// </summary>
		private static string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BomCalculator", "Prices.fdb");

		/// <summary>
		/// The stored fields: every public property that can be set.
		/// </summary>
		private static readonly PropertyInfo[] Fields = typeof(PriceDTO).GetProperties().Where(p => p.CanWrite).ToArray();

		public override string ToString()
		{
			return FormatQtyCost(Qty1, Cost1) + "," + FormatQtyCost(Qty2, Cost2) + "," + FormatQtyCost(Qty3, Cost3) + "," + FormatQtyCost(Qty4, Cost4) + "," + FormatQtyCost(Qty5, Cost5) + "," + FormatQtyCost(Qty6, Cost6) + "," + FormatQtyCost(Qty7, Cost7) + "," + FormatQtyCost(Qty8, Cost8) + "," + FormatQtyCost(Qty9, Cost9) + "," + FormatQtyCost(Qty10, Cost10);
		}

		public int ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string StockCode
		{
			get
			{
				return stockCode;
			}
			set
			{
				stockCode = value;
			}
		}

		public string SupplierName
		{
			get
			{
				return supplierName;
			}
			set
			{
				supplierName = value;
			}
		}

		public string SupplierPartCode
		{
			get
			{
				return supplierPartCode;
			}
			set
			{
				supplierPartCode = value;
			}
		}

		public string SupplierFlag
		{
			get
			{
				return supplierFlag;
			}
			set
			{
				supplierFlag = value;
			}
		}

		public string ProductUrl
		{
			get
			{
				return productUrl;
			}
			set
			{
				productUrl = value;
			}
		}

		public string Currency
		{
			get
			{
				return currency;
			}
			set
			{
				currency = value;
			}
		}

		public string Packaging
		{
			get
			{
				return packaging;
			}
			set
			{
				packaging = value;
			}
		}

		public float? PackSize
		{
			get
			{
				return packSize;
			}
			set
			{
				packSize = value;
			}
		}

		public float? PackIncrement
		{
			get
			{
				return packIncrement;
			}
			set
			{
				packIncrement = value;
			}
		}

		public float? Min
		{
			get
			{
				return min;
			}
			set
			{
				min = value;
			}
		}

		public float? CostPerQty
		{
			get
			{
				return costPerQty;
			}
			set
			{
				costPerQty = value;
			}
		}

		public float? UnitMultiplier
		{
			get
			{
				return unitMultiplier;
			}
			set
			{
				unitMultiplier = value;
			}
		}

		public float? SupplierQty
		{
			get
			{
				return supplierQty;
			}
			set
			{
				supplierQty = value;
			}
		}

		public DateTime? PriceDate
		{
			get
			{
				return priceDate;
			}
			set
			{
				priceDate = value;
			}
		}

		public DateTime? LastUpdated
		{
			get
			{
				return lastUpdated;
			}
			set
			{
				lastUpdated = value;
			}
		}

		public decimal? Fees
		{
			get
			{
				return fees;
			}
			set
			{
				fees = value;
			}
		}

		public int? LeadTime
		{
			get
			{
				return leadTime;
			}
			set
			{
				leadTime = value;
			}
		}

		public string Notes
		{
			get
			{
				return notes;
			}
			set
			{
				notes = value;
			}
		}

		public float? Qty1
		{
			get
			{
				return qty1;
			}
			set
			{
				qty1 = value;
			}
		}

		public float? Qty2
		{
			get
			{
				return qty2;
			}
			set
			{
				qty2 = value;
			}
		}

		public float? Qty3
		{
			get
			{
				return qty3;
			}
			set
			{
				qty3 = value;
			}
		}

		public float? Qty4
		{
			get
			{
				return qty4;
			}
			set
			{
				qty4 = value;
			}
		}

		public float? Qty5
		{
			get
			{
				return qty5;
			}
			set
			{
				qty5 = value;
			}
		}

		public float? Qty6
		{
			get
			{
				return qty6;
			}
			set
			{
				qty6 = value;
			}
		}

		public float? Qty7
		{
			get
			{
				return qty7;
			}
			set
			{
				qty7 = value;
			}
		}

		public float? Qty8
		{
			get
			{
				return qty8;
			}
			set
			{
				qty8 = value;
			}
		}

		public float? Qty9
		{
			get
			{
				return qty9;
			}
			set
			{
				qty9 = value;
			}
		}

		public float? Qty10
		{
			get
			{
				return qty10;
			}
			set
			{
				qty10 = value;
			}
		}

		public decimal? Cost1
		{
			get
			{
				return cost1;
			}
			set
			{
				cost1 = value;
			}
		}

		public decimal? Cost2
		{
			get
			{
				return cost2;
			}
			set
			{
				cost2 = value;
			}
		}

		public decimal? Cost3
		{
			get
			{
				return cost3;
			}
			set
			{
				cost3 = value;
			}
		}

		public decimal? Cost4
		{
			get
			{
				return cost4;
			}
			set
			{
				cost4 = value;
			}
		}

		public decimal? Cost5
		{
			get
			{
				return cost5;
			}
			set
			{
				cost5 = value;
			}
		}

		public decimal? Cost6
		{
			get
			{
				return cost6;
			}
			set
			{
				cost6 = value;
			}
		}

		public decimal? Cost7
		{
			get
			{
				return cost7;
			}
			set
			{
				cost7 = value;
			}
		}

		public decimal? Cost8
		{
			get
			{
				return cost8;
			}
			set
			{
				cost8 = value;
			}
		}

		public decimal? Cost9
		{
			get
			{
				return cost9;
			}
			set
			{
				cost9 = value;
			}
		}

		public decimal? Cost10
		{
			get
			{
				return cost10;
			}
			set
			{
				cost10 = value;
			}
		}

		/// <summary>
		/// Read-only, so Fields skips these and they are never stored; each shows its slot the way
		/// ToString does.
		/// </summary>
		public string QtyCost1
		{
			get
			{
				return FormatQtyCost(Qty1, Cost1);
			}
		}

		public string QtyCost2
		{
			get
			{
				return FormatQtyCost(Qty2, Cost2);
			}
		}

		public string QtyCost3
		{
			get
			{
				return FormatQtyCost(Qty3, Cost3);
			}
		}

		public string QtyCost4
		{
			get
			{
				return FormatQtyCost(Qty4, Cost4);
			}
		}

		public string QtyCost5
		{
			get
			{
				return FormatQtyCost(Qty5, Cost5);
			}
		}

		public string QtyCost6
		{
			get
			{
				return FormatQtyCost(Qty6, Cost6);
			}
		}

		public string QtyCost7
		{
			get
			{
				return FormatQtyCost(Qty7, Cost7);
			}
		}

		public string QtyCost8
		{
			get
			{
				return FormatQtyCost(Qty8, Cost8);
			}
		}

		public string QtyCost9
		{
			get
			{
				return FormatQtyCost(Qty9, Cost9);
			}
		}

		public string QtyCost10
		{
			get
			{
				return FormatQtyCost(Qty10, Cost10);
			}
		}

		/// <summary>
		/// Set by the parts tree when it prices a row; not stored, as the table's fields are the
		/// public properties.
		/// </summary>
		internal decimal? UnitPrice
		{
			get
			{
				return unitPrice;
			}
			set
			{
				unitPrice = value;
			}
		}

		/// <summary>
		/// Internal, so the public-only Fields list skips it: it is not stored, not copied by
		/// CopyFrom and not compared by IsSameAs.
		/// </summary>
		internal decimal? MinCost
		{
			get
			{
				return minCost;
			}
			set
			{
				minCost = value;
			}
		}

		/// <summary>
		/// The price table's file.
		/// </summary>
		internal static string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		private string FormatQtyCost(float? qty, decimal? cost)
		{
			return qty.HasValue && cost.HasValue ? string.Format(CultureInfo.InvariantCulture, "{0}@{1}", qty, cost) : string.Empty;
		}

		private static FileDb OpenTable()
		{
			// The folder is created before opening, so the first save on a new machine has a place
			// to write the file.
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			// The column map is Fields without ID, each nullable type reduced to its underlying
			// type, so float? becomes float and string stays string; ID is left out because
			// AddRecord assigns it and returns it.
			return new FileDb(fileName, Fields.Where(p => p.Name != "ID").ToDictionary(p => p.Name, p => Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
		}

		private Record ToRecord()
		{
			Record record = new Record();
			// Copies every stored field, ID included, as its boxed value, so unset nullables go in
			// as null.
			foreach (PropertyInfo field in Fields)
			{
				record[field.Name] = field.GetValue(this, null);
			}
			return record;
		}

		private IEnumerable<KeyValuePair<float?, decimal?>> Breaks()
		{
			// Pairs slot n's quantity with slot n's cost, drops pairs missing either half and
			// sorts by quantity, so slots need not be filled in order and gaps are skipped.
			return new[] { Qty1, Qty2, Qty3, Qty4, Qty5, Qty6, Qty7, Qty8, Qty9, Qty10 }
				.Zip(new[] { Cost1, Cost2, Cost3, Cost4, Cost5, Cost6, Cost7, Cost8, Cost9, Cost10 }, (q, c) => new KeyValuePair<float?, decimal?>(q, c))
				.Where(b => b.Key.HasValue && b.Value.HasValue)
				.OrderBy(b => b.Key);
		}

		internal static List<PriceDTO> FromTable(FileDbNs.Table table)
		{
			// One PriceDTO per record, in the order the table returns them.
			return table.Select(FromRecord).ToList();
		}

		internal static List<PriceDTO> SearchList(string filter = null, string[] fields = null)
		{
			return FromTable(LoadTable(filter, fields));
		}

		internal static PriceDTO GetById(int id)
		{
			// Null when no row has this ID.
			Record record = OpenTable().GetRecordById(id);
			return record == null ? null : FromRecord(record);
		}

		internal static PriceDTO GetByStockCode(string stockCode)
		{
			// Loads every row and takes the first with this stock code, so with several suppliers
			// for one code the result follows the table's order.
			return SearchList().FirstOrDefault(p => p.StockCode == stockCode);
		}

		internal static FileDbNs.Table LoadTable(string filter = null, string[] fields = null)
		{
			return OpenTable().SelectRecords(filter, fields);
		}

		internal static PriceDTO FromRecord(FileDbNs.Record record)
		{
			PriceDTO price = new PriceDTO();
			FillFromRecord(price, record);
			return price;
		}

		private static void FillFromRecord(PriceDTO price, FileDbNs.Record record)
		{
			// Only fields the record carries are set, so a search that named a subset of fields
			// leaves the rest at null or, for ID, at 0.
			foreach (PropertyInfo field in Fields.Where(f => record.ContainsKey(f.Name)))
			{
				field.SetValue(price, record[field.Name], null);
			}
		}

		/// <summary>
		/// The cost of the highest break at or below qty; below the first break, the first.
		/// </summary>
		internal decimal? LookupCost(decimal qty)
		{
			KeyValuePair<float?, decimal?>[] breaks = Breaks().ToArray();
			// With no complete break there is no cost to fall back on, so the result is null.
			if (breaks.Length == 0)
			{
				return null;
			}
			return breaks.LastOrDefault(b => (decimal)b.Key.Value <= qty).Value ?? breaks[0].Value;
		}

		internal void Save()
		{
			// Runs before any write, so a failing check throws and leaves the table untouched.
			Validate();
			// ID 0 marks a row not yet stored; the ID that AddRecord returns is kept, so a second
			// Save updates the row instead of adding it again.
			if (ID == 0)
			{
				ID = OpenTable().AddRecord(ToRecord());
			}
			else
			{
				OpenTable().UpdateRecordById(ID, ToRecord());
			}
		}

		internal void Delete()
		{
			// Removes the row with this ID from the table; the object itself keeps all its values.
			OpenTable().DeleteRecordById(ID);
		}

		internal void Refresh()
		{
			// Stamped with local time before Save, so the stamp is stored even when nothing else
			// changed; if Validate throws, the object keeps the new stamp but the table does not.
			LastUpdated = DateTime.Now;
			Save();
		}

		internal void Reload()
		{
			// Overwrites every stored field, ID included, with the row now in the table, dropping
			// unsaved edits.
			CopyFrom(GetById(ID));
		}

		internal void CopyFrom(PriceDTO other)
		{
			foreach (PropertyInfo field in Fields)
			{
				// Copies ID as well, so a copy that is saved afterwards updates the source's row
				// rather than adding a new one.
				field.SetValue(this, field.GetValue(other, null), null);
			}
		}

		internal bool IsSameAs(PriceDTO other)
		{
			// Compares each stored field with object.Equals, so boxed nullables match by value and
			// two nulls count as equal; UnitPrice and MinCost play no part.
			return Fields.All(f => Equals(f.GetValue(this, null), f.GetValue(other, null)));
		}

		private bool IsUnique(PriceDTO other)
		{
			// True when other is this same row or differs in stock code, supplier name or supplier
			// part code; string != is ordinal and case-sensitive, and two null part codes count as
			// the same.
			return other.ID == ID || other.StockCode != StockCode || other.SupplierName != SupplierName || other.SupplierPartCode != SupplierPartCode;
		}

		internal void Validate()
		{
			// A null or empty stock code or supplier name is refused, while the supplier part code
			// may be empty.
			if (string.IsNullOrEmpty(StockCode) || string.IsNullOrEmpty(SupplierName))
			{
				throw new InvalidOperationException("A price needs a stock code and a supplier.");
			}
			// Checks every stored row, and the saved copy of this row passes by its matching ID;
			// any other row with the same stock code, supplier and part code makes Save throw
			// before writing.
			if (!SearchList().All(IsUnique))
			{
				throw new InvalidOperationException("A price for " + StockCode + " from " + SupplierName + " with this supplier part code exists already.");
			}
		}
	}
}
