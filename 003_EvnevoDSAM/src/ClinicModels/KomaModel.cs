/*
 * Holds one session's income record: a date with a morning/afternoon flag, a lock flag, stored
 * totals in the Koma_* fields and a list of per-entry rows in KomaMs, all read and written by
 * XmlSerializer. The Sum_* properties recompute totals from the rows on every read. The Koma_*
 * fields are stored values that the KomaMs setter and DeleteMs overwrite with the matching Sum_*
 * results. Computed properties have no setter of their own, so each setter also passes the names
 * of the computed properties it affects, such as Koma_Receipts or Sum_End_OAS, to
 * _NotifyPropertyChanged. The revisitor count is accepted through one of two setters, depending on
 * whether Ver parses as an integer.
 */
using Evnevo.DSAM.Globals;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Xml.Serialization;
using Evnevo.DSAM.ClinicModels;

namespace Evnevo.DSAM.ClinicModels
{
  /// <summary>収入データを記録するクラス</summary>
  /// <remarks>
  /// <para markup="block">
  /// ![](class-f98350aa98508e9701044f1583d46008.svg)
  /// </para>
  /// </remarks>
  [Serializable]
  public class KomaModel : ModelBase
  {
    private DateTime _date;
    private bool _lock;
    private Int32 _iaccDataNo;
    private ObservableCollection<Int32> _denSerNoList;
    private bool _ampm;
    private ObservableCollection<KomaMsModel> _komaMs;
    /// <summary>
    /// Opening overs-and-shorts balance, and the starting term of Sum_End_OAS.
    /// </summary>
    private Decimal? _sum_Begin_OAS;
    /// <summary>
    /// Stored totals. After the KomaMs setter or DeleteMs they equal the matching Sum_* values, but
    /// they can be set separately and then differ from the rows.
    /// </summary>
    private Decimal? _koma_OAS;
    private Decimal? _koma_I;
    private Decimal? _koma_O;
    private Decimal? _koma_UI;
    private Decimal? _koma_UO;
    private Int32? _koma_Visitor;
    private Int32? _koma_Revisitor;
    private Int32? _koma_OPeople;

    /// <summary>
    /// Resets to a blank session dated today. The scalar totals are zeroed before KomaMs is
    /// touched, and an existing collection is cleared in place rather than passed through the
    /// setter, so no Sum_* recomputation runs here and the same collection instance is kept.
    /// </summary>
    public override void Init()
    {
      this.Lock = false;
      this.Date = DateTime.Today;
      // AMPM is true whenever the current time's AM/PM designator is anything other than 午前, and
      // false only when it matches.
      this.AMPM = DateTime.Now.ToString("tt") != "午前";
      this.Sum_Begin_OAS = 0m;
      this.Koma_I = 0m;
      this.Koma_O = 0m;
      this.Koma_UI = 0m;
      this.Koma_UO = 0m;
      this.Koma_Visitor = new Int32?(0);
      this.Koma_Revisitor = new Int32?(0);
      this.Koma_OPeople = new Int32?(0);
      this.Koma_OAS = 0m;
      if (this.KomaMs == null)
        this.KomaMs = new ObservableCollection<KomaMsModel>();
      else
        this.KomaMs.Clear();
      this.ExistFile = false;
      // DenSerNoList always gets a fresh empty collection, unlike KomaMs, which is reused when it
      // already exists.
      this.DenSerNoList = new ObservableCollection<int>();
    }

    /// <summary>
    /// Assigns row IDs 1..n in collection order. Call it after any removal or reordering so the IDs
    /// stay contiguous; KomaMs must be non-null.
    /// </summary>
    public void Renumber()
    {
      for (int icnt = 0; icnt < this.KomaMs.Count; ++icnt)
        this.KomaMs[icnt].ID = icnt + 1;
    }

    /// <summary>
    /// Removes the row at a zero-based index (an out-of-range index throws from RemoveAt) and
    /// renumbers the rest. It then copies each row-derived total into its Koma_* field in the same
    /// order the KomaMs setter uses, so after a deletion the stored totals match the remaining
    /// rows.
    /// </summary>
    public void DeleteMs(int index)
    {
      this.KomaMs.RemoveAt(index);
      this.Renumber();
      this._NotifyPropertyChanged("Sum_I");
      this.Koma_I = this.Sum_I;
      this._NotifyPropertyChanged("Sum_O");
      this.Koma_O = this.Sum_O;
      this._NotifyPropertyChanged("Sum_UI");
      this.Koma_UI = this.Sum_UI;
      this._NotifyPropertyChanged("Sum_UO");
      this.Koma_UO = this.Sum_UO;
      this._NotifyPropertyChanged("Sum_OAS");
      this.Koma_OAS = this.Sum_OAS;
      this._NotifyPropertyChanged("Sum_OPeople");
      this.Koma_OPeople = this.Sum_OPeople;
      this._NotifyPropertyChanged("Sum_Visitor");
      this.Koma_Visitor = this.Sum_Visitor;
      this._NotifyPropertyChanged("Sum_Revisitor");
      this.Koma_Revisitor = this.Sum_Revisitor;
      // These remaining sums have no stored counterpart, so they are only signalled.
      this._NotifyPropertyChanged("Sum_End_OAS");
      this._NotifyPropertyChanged("Sum_IPeople");
      this._NotifyPropertyChanged("Sum_Receipts");
      this._NotifyPropertyChanged("Sum_Money");
      this._NotifyPropertyChanged("Sum_NMoney");
      this._NotifyPropertyChanged("Sum_UMoney");
    }

    /// <summary>
    /// The key is the date as yyyyMMdd followed by 0 when AMPM is true or 1 when false. An
    /// eight-digit date thus becomes a nine-digit int, and even 999912311 stays below
    /// Int32.MaxValue.
    /// </summary>
    [XmlAttribute]
    public override int ID => int.Parse(this.Date.ToString("yyyyMMdd" + (this.AMPM ? "0" : "1")));

    [XmlElement("Date", DataType = "date")]
    public DateTime Date
    {
      get => this._date;
      set
      {
        this._date = value;
        this._NotifyPropertyChanged("Date");
      }
    }

    [XmlElement]
    public bool Lock
    {
      get => this._lock;
      set
      {
        // _IsUpdated receives the old and new values before the field changes. Date, AMPM,
        // IAccDataNo and DenSerNoList skip this call.
        this._IsUpdated((object)this._lock, (object)value);
        this._lock = value;
        this._NotifyPropertyChanged("Lock");
        this._NotifyPropertyChanged("Lock_GetOnly");
      }
    }

    /// <summary>
    /// Read-only mirror of Lock. The empty setter discards writes, and the Lock setter signals this
    /// name too so anything bound to it refreshes.
    /// </summary>
    [XmlIgnore]
    public bool Lock_GetOnly
    {
      get => this._lock;
      set { }
    }

    [XmlElement]
    public int IAccDataNo
    {
      get => this._iaccDataNo;
      set
      {
        this._iaccDataNo = value;
        this._NotifyPropertyChanged("IAccDataNo");
      }
    }

    [XmlElement]
    public ObservableCollection<int> DenSerNoList
    {
      get => this._denSerNoList;
      set
      {
        this._denSerNoList = value;
        this._NotifyPropertyChanged("DenSerNoList");
      }
    }

    [XmlElement]
    public bool AMPM
    {
      get => this._ampm;
      set
      {
        this._ampm = value;
        this._NotifyPropertyChanged("AMPM");
      }
    }

    [XmlElement]
    public ObservableCollection<KomaMsModel> KomaMs
    {
      get => this._komaMs;
      set
      {
        // When neither the new list nor the current one has rows, the list is swapped without
        // recomputing anything. In every other case each Sum_* is evaluated on the new list, which
        // therefore must be non-null, and the results overwrite the Koma_* totals.
        if (value == null || value.Count<KomaMsModel>() == 0)
        {
          if (this._komaMs == null || this._komaMs.Count<KomaMsModel>() == 0)
          {
            this._komaMs = value;
            return;
          }
        }
        this._komaMs = value;
        this._NotifyPropertyChanged("Sum_I");
        this.Koma_I = this.Sum_I;
        this._NotifyPropertyChanged("Sum_O");
        this.Koma_O = this.Sum_O;
        this._NotifyPropertyChanged("Sum_UI");
        this.Koma_UI = this.Sum_UI;
        this._NotifyPropertyChanged("Sum_UO");
        this.Koma_UO = this.Sum_UO;
        this._NotifyPropertyChanged("Sum_OAS");
        this.Koma_OAS = this.Sum_OAS;
        this._NotifyPropertyChanged("Sum_OPeople");
        this.Koma_OPeople = this.Sum_OPeople;
        this._NotifyPropertyChanged("Sum_Visitor");
        this.Koma_Visitor = this.Sum_Visitor;
        this._NotifyPropertyChanged("Sum_Revisitor");
        this.Koma_Revisitor = this.Sum_Revisitor;
        this._NotifyPropertyChanged("Sum_IPeople");
        this._NotifyPropertyChanged("Sum_End_OAS");
        this._NotifyPropertyChanged("Sum_Receipts");
        this._NotifyPropertyChanged("Sum_Money");
        this._NotifyPropertyChanged("Sum_NMoney");
        this._NotifyPropertyChanged("Sum_UMoney");
      }
    }

    [XmlElement]
    public Decimal? Sum_Begin_OAS
    {
      get => this._sum_Begin_OAS;
      set
      {
        // Changing the opening balance changes Sum_End_OAS, so that name is signalled as well.
        this._IsUpdated((object)this._sum_Begin_OAS, (object)value);
        this._sum_Begin_OAS = value;
        this._NotifyPropertyChanged("Sum_Begin_OAS");
        this._NotifyPropertyChanged("Sum_End_OAS");
      }
    }

    [XmlElement]
    public Decimal? Koma_OAS
    {
      get => this._koma_OAS;
      set
      {
        // The five money setters share one pattern: record the change through _IsUpdated, store
        // the value, then signal Koma_Receipts, which reads these fields directly.
        this._IsUpdated((object)this._koma_OAS, (object)value);
        this._koma_OAS = value;
        this._NotifyPropertyChanged("Koma_OAS");
        this._NotifyPropertyChanged("Koma_Receipts");
      }
    }

    [XmlElement]
    public Decimal? Koma_I
    {
      get => this._koma_I;
      set
      {
        this._IsUpdated((object)this._koma_I, (object)value);
        this._koma_I = value;
        this._NotifyPropertyChanged("Koma_I");
        this._NotifyPropertyChanged("Koma_Receipts");
      }
    }

    [XmlElement]
    public Decimal? Koma_O
    {
      get => this._koma_O;
      set
      {
        this._IsUpdated((object)this._koma_O, (object)value);
        this._koma_O = value;
        this._NotifyPropertyChanged("Koma_O");
        this._NotifyPropertyChanged("Koma_Receipts");
      }
    }

    [XmlElement]
    public Decimal? Koma_UI
    {
      get => this._koma_UI;
      set
      {
        this._IsUpdated((object)this._koma_UI, (object)value);
        this._koma_UI = value;
        this._NotifyPropertyChanged("Koma_UI");
        this._NotifyPropertyChanged("Koma_Receipts");
      }
    }

    [XmlElement]
    public Decimal? Koma_UO
    {
      get => this._koma_UO;
      set
      {
        this._IsUpdated((object)this._koma_UO, (object)value);
        this._koma_UO = value;
        this._NotifyPropertyChanged("Koma_UO");
        this._NotifyPropertyChanged("Koma_Receipts");
      }
    }

    [XmlElement]
    public Int32? Koma_Visitor
    {
      get => this._koma_Visitor;
      set
      {
        this._IsUpdated((object)this._koma_Visitor, (object)value);
        this._koma_Visitor = value;
        this._NotifyPropertyChanged("Koma_Visitor");
        // The visitor and revisitor setters both signal Koma_IPeople, which is computed from the
        // two.
        this._NotifyPropertyChanged("Koma_IPeople");
      }
    }

    [XmlElement]
    public Int32? Koma_Revisitor
    {
      get => this._koma_Revisitor;
      set
      {
        int result = 0;
        // Writes are dropped unless Ver parses as an integer. Koma_OldIPeople handles the opposite
        // case, so for any Ver only one of the two setters can store the revisitor count.
        if (!int.TryParse(Ver, out result))
          return;
        this._IsUpdated((object)this._koma_Revisitor, (object)value);
        this._koma_Revisitor = value;
        this._NotifyPropertyChanged("Koma_Revisitor");
        this._NotifyPropertyChanged("Koma_IPeople");
      }
    }

    /// <summary>
    /// Maps the XML element named Koma_IPeople; the getter always returns null.
    /// </summary>
    [XmlElement(ElementName = "Koma_IPeople")]
    public Int32? Koma_OldIPeople
    {
      get => new Int32?();
      set
      {
        int result = 0;
        // Acts only when Ver does not parse as an integer. It splits the incoming total by adding
        // the negated current visitor count, so 12 with _koma_Visitor at 5 yields 7 revisitors,
        // and Koma_Visitor must already hold its value. This path bypasses _IsUpdated.
        if (int.TryParse(Ver, out result))
          return;
        this._koma_Revisitor = new Int32?(GlobalProc.Sum(value, this._koma_Visitor.HasValue ? new Int32?(-this._koma_Visitor.Value) : new Int32?()));
        this._NotifyPropertyChanged("Koma_Revisitor");
        this._NotifyPropertyChanged("Koma_IPeople");
      }
    }

    [XmlElement]
    public Int32? Koma_OPeople
    {
      get => this._koma_OPeople;
      set
      {
        this._IsUpdated((object)this._koma_OPeople, (object)value);
        this._koma_OPeople = value;
        this._NotifyPropertyChanged("Koma_OPeople");
      }
    }

    /// <summary>
    /// Koma_Receipts and Koma_Money combine the stored totals. They differ only in that
    /// Koma_Receipts also includes Koma_OAS.
    /// </summary>
    [XmlIgnore]
    public Decimal? Koma_Receipts => new Decimal?(GlobalProc.Sum(this._koma_I, this._koma_O, this._koma_UI, this._koma_UO, this._koma_OAS));

    [XmlIgnore]
    public Int32? Koma_IPeople => new Int32?(GlobalProc.Sum(this._koma_Visitor, this._koma_Revisitor));

    [XmlIgnore]
    public Decimal? Koma_Money => new Decimal?(GlobalProc.Sum(this._koma_I, this._koma_O, this._koma_UI, this._koma_UO));

    /// <summary>
    /// Closing balance, formed through GlobalProc.Sum from the opening balance, the rows' four
    /// money fields and the rows' overs and shorts.
    /// </summary>
    [XmlIgnore]
    public Decimal? Sum_End_OAS => new Decimal?(GlobalProc.Sum(this.Sum_Begin_OAS, this.Sum_Money, this.Sum_OAS));

    /// <summary>
    /// Enumerable.Sum over nullable decimals skips null entries and returns 0 rather than null for
    /// an empty list.
    /// </summary>
    [XmlIgnore]
    public Decimal? Sum_OAS => KomaMs.Sum(x => x.OversAndShorts);

    [XmlIgnore]
    public Decimal? Sum_I => KomaMs.Sum(x => x.Insurance);

    [XmlIgnore]
    public Decimal? Sum_O => KomaMs.Sum(x => x.Ownexpense);

    [XmlIgnore]
    public Decimal? Sum_UI => KomaMs.Sum(x => x.UncollectedInsurance);

    [XmlIgnore]
    public Decimal? Sum_UO => KomaMs.Sum(x => x.UncollectedOwnexpense);

    /// <summary>
    /// Sum_Receipts, Sum_Money, Sum_NMoney and Sum_UMoney each group per-row fields: all five
    /// amounts, the four money fields, the two collected fields and the two uncollected fields, in
    /// that order.
    /// </summary>
    [XmlIgnore]
    public Decimal? Sum_Receipts => new Decimal?(this.KomaMs.Sum(x => GlobalProc.Sum(x.Insurance, x.Ownexpense, x.UncollectedInsurance, x.UncollectedOwnexpense, x.OversAndShorts)));

    [XmlIgnore]
    public Decimal? Sum_Money => new Decimal?(this.KomaMs.Sum(x => GlobalProc.Sum(x.Insurance, x.Ownexpense, x.UncollectedInsurance, x.UncollectedOwnexpense)));

    [XmlIgnore]
    public Decimal? Sum_NMoney => new Decimal?(this.KomaMs.Sum(x => GlobalProc.Sum(x.Insurance, x.Ownexpense)));

    [XmlIgnore]
    public Decimal? Sum_UMoney => new Decimal?(this.KomaMs.Sum(x => GlobalProc.Sum(x.UncollectedInsurance, x.UncollectedOwnexpense)));

    /// <summary>
    /// Net count of rows with Visitor set. Rows with positive Insurance count +1, rows with
    /// negative Insurance count -1, and null or zero Insurance counts nothing. Visitor rows with
    /// Insurance 300, 500 and -300 give 2 - 1 = 1.
    /// </summary>
    [XmlIgnore]
    public Int32? Sum_Visitor => new Int32?(this.KomaMs.Count(x =>
     {
       if (!x.Visitor)
         return false;
       Decimal? insurance = x.Insurance;
       Decimal num = 0.0M;
       return insurance.GetValueOrDefault() > num & insurance.HasValue;
     }) - this.KomaMs.Count(x =>
     {
       if (!x.Visitor)
         return false;
       Decimal? insurance = x.Insurance;
       Decimal num = 0.0M;
       return insurance.GetValueOrDefault() < num & insurance.HasValue;
     }));

    [XmlIgnore]
    public Int32? Sum_Revisitor => new Int32?(this.KomaMs.Count(x =>
     {
       if (x.Visitor)
         return false;
       Decimal? insurance = x.Insurance;
       Decimal num = 0.0M;
       return insurance.GetValueOrDefault() > num & insurance.HasValue;
     }) - this.KomaMs.Count(x =>
     {
       if (x.Visitor)
         return false;
       Decimal? insurance = x.Insurance;
       Decimal num = 0.0M;
       return insurance.GetValueOrDefault() < num & insurance.HasValue;
     }));

    [XmlIgnore]
    public Int32? Sum_IPeople => new Int32?(this.KomaMs.Count(x =>
    {
      Decimal? insurance = x.Insurance;
      Decimal num = 0.0M;
      return insurance.GetValueOrDefault() > num & insurance.HasValue;
    }) - this.KomaMs.Count(x =>
     {
       Decimal? insurance = x.Insurance;
       Decimal num = 0.0M;
       return insurance.GetValueOrDefault() < num & insurance.HasValue;
     }));

    [XmlIgnore]
    public Int32? Sum_OPeople => new Int32?(KomaMs.Count(x => {
      Decimal? ownexpense = x.Ownexpense;
      Decimal num = 0.0M;
      return ownexpense.GetValueOrDefault() > num & ownexpense.HasValue;
    }) - KomaMs.Count(x => {
      Decimal? ownexpense = x.Ownexpense;
      Decimal num = 0.0M;
      return ownexpense.GetValueOrDefault() < num & ownexpense.HasValue;
    }));

    [XmlIgnore]
    public bool IsEmpty => (!this._koma_OAS.HasValue || this._koma_OAS.GetValueOrDefault() == 0M) && (!this._koma_I.HasValue || this._koma_I.GetValueOrDefault() == 0M) && (!this._koma_O.HasValue || this._koma_O.GetValueOrDefault() == 0M) && (!this._koma_UI.HasValue || this._koma_UI.GetValueOrDefault() == 0M) && (!this._koma_UO.HasValue || this._koma_UO.GetValueOrDefault() == 0M) && (!this._koma_Visitor.HasValue || this._koma_Visitor.GetValueOrDefault() == 0) && (!this._koma_Revisitor.HasValue || this._koma_Revisitor.GetValueOrDefault() == 0) && (!this._koma_OPeople.HasValue || this._koma_OPeople.GetValueOrDefault() == 0);
  }
}
