using System;
using System.Collections.Generic;

namespace BomCalculator.Data
{
	/// <summary>
	/// One supplier's price record for a stock code, with up to ten quantity price breaks held as
	/// parallel numbered fields rather than a collection.
	/// </summary>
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

		/// <summary>
		/// The pack and quantity figures are nullable, so a missing value is kept apart from zero.
		/// Code reading them must handle null rather than assume a default.
		/// </summary>
		private float? packSize;

		private float? packIncrement;

		private float? min;

		private float? costPerQty;

		private float? unitMultiplier;

		private float? supplierQty;

		private DateTime? priceDate;

		private DateTime? lastUpdated;

		/// <summary>
		/// Fees is decimal while CostPerQty is float, so combining them needs an explicit
		/// conversion.
		/// </summary>
		private decimal? fees;

		private int? leadTime;

		private string notes;

		/// <summary>
		/// Each quantity field pairs with the cost field of the same number, and nothing here keeps
		/// the pairs in step. Setting one side leaves the other as it was, so code that fills or
		/// clears a break must write both.
		/// </summary>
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

		/// <summary>
		/// Costs are decimal while their matching quantities are float, so any comparison or
		/// arithmetic across a pair needs an explicit conversion between the two types.
		/// </summary>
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

		public override string ToString()
		{
			// Always emits ten slots in break order 1 to 10, joined by nine commas even when a
			// break is empty, so a reader can tell breaks apart only by position, not by content.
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
		/// The ten QtyCost properties are read-only and have no backing field. They are recomputed
		/// from the current quantity and cost on every read, so they never hold a stale value after
		/// either side changes.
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
		/// Single point that turns one quantity and cost pair into text. Both ToString and every
		/// QtyCost property route through it, so a change here changes all of them together.
		/// </summary>
		private string FormatQtyCost(float? qty, decimal? cost)
		{
			return null;
		}

		/// <summary>
		/// The static members below work on whole tables and records, while the instance members
		/// act on this one record.
		/// </summary>
		internal static List<PriceDTO> FromTable(FileDbNs.Table table)
		{
			return null;
		}

		internal static List<PriceDTO> SearchList(string filter = null, string[] fields = null)
		{
			return null;
		}

		internal static PriceDTO GetById(int id)
		{
			return null;
		}

		internal static PriceDTO GetByStockCode(string stockCode)
		{
			return null;
		}

		internal static FileDbNs.Table LoadTable(string filter = null, string[] fields = null)
		{
			return null;
		}

		internal static PriceDTO FromRecord(FileDbNs.Record record)
		{
			return null;
		}

		private static void FillFromRecord(PriceDTO price, FileDbNs.Record record)
		{
		}

		internal decimal? LookupCost(decimal qty)
		{
			return null;
		}

		internal void Save()
		{
		}

		internal void Delete()
		{
		}

		internal void Refresh()
		{
		}

		internal void Reload()
		{
		}

		internal void CopyFrom(PriceDTO other)
		{
		}

		internal bool IsSameAs(PriceDTO other)
		{
			return true;
		}

		private bool IsUnique(PriceDTO other)
		{
			return true;
		}

		internal void Validate()
		{
		}
	}
}
