/*
 * Holds one row of a session's income: a name, notes, a visitor flag and five nullable amounts,
 * whose combined total is exposed as Receipts. The setters keep the row consistent. Clearing
 * Insurance also clears Visitor, and a nonzero overs-and-shorts value wipes the person and money
 * fields so that the row records only that adjustment.
 */
using Evnevo.DSAM.Globals;
using Evnevo.DSAM.Models;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Xml.Serialization;
using Evnevo.DSAM.ClinicModels;

namespace Evnevo.DSAM.ClinicModels
{
  /// <summary>収入情報を記録するクラス</summary>
  /// <remarks>
  /// <para markup="block">
  /// ![](class-98039de34bb2587bbceb536e1c239330.svg)
  /// </para>
  /// </remarks>
  [Serializable]
  public class KomaMsModel : ModelBase
  {
    private bool _visitor;
    private string _name;
    private Decimal? _insurance;
    private Decimal? _ownexpense;
    private Decimal? _uncollectedInsurance;
    private Decimal? _uncollectedOwnexpense;
    private string _notes;
    private Decimal? _oversAndShorts;

    public override void Init()
    {
      // ID starts at 1; KomaModel.Renumber reassigns it once the row is in a list. OversAndShorts
      // is set last and to zero, so it leaves the fields set before it untouched.
      this.ID = 1;
      this.Visitor = false;
      this.Name = "";
      this.Insurance = 0m;
      this.Ownexpense = 0m;
      this.UncollectedInsurance = 0m;
      this.UncollectedOwnexpense = 0m;
      this.Notes = "";
      this.OversAndShorts = 0m;
    }

    [XmlElement]
    public bool Visitor
    {
      get => this._visitor;
      set
      {
        this._visitor = value;
        this._NotifyPropertyChanged("Visitor");
      }
    }

    [XmlElement]
    public string Name
    {
      get => this._name;
      set
      {
        this._name = value;
        this._NotifyPropertyChanged("Name");
      }
    }

    [XmlElement]
    public Decimal? Insurance
    {
      get => this._insurance;
      set
      {
        this._insurance = value;
        this._NotifyPropertyChanged("Insurance");
        this._NotifyPropertyChanged("Receipts");
        this._NotifyPropertyChanged("IsEnabled_NewCheckBox");
        // Setting Insurance to null or zero always clears Visitor, after the change signals have
        // gone out. IsEnabled_NewCheckBox is signalled above because it depends on this same
        // value.
        Decimal? nullable = this._insurance;
        Decimal num = 0.0M;
        if (nullable.HasValue && nullable.GetValueOrDefault() != num)
          return;
        this.Visitor = false;
      }
    }

    [XmlElement]
    public Decimal? Ownexpense
    {
      get => this._ownexpense;
      set
      {
        this._ownexpense = value;
        this._NotifyPropertyChanged("Ownexpense");
        this._NotifyPropertyChanged("Receipts");
      }
    }

    [XmlElement]
    public Decimal? UncollectedInsurance
    {
      get => this._uncollectedInsurance;
      set
      {
        this._uncollectedInsurance = value;
        this._NotifyPropertyChanged("UncollectedInsurance");
        this._NotifyPropertyChanged("Receipts");
      }
    }

    [XmlElement]
    public Decimal? UncollectedOwnexpense
    {
      get => this._uncollectedOwnexpense;
      set
      {
        this._uncollectedOwnexpense = value;
        this._NotifyPropertyChanged("UncollectedOwnexpense");
        this._NotifyPropertyChanged("Receipts");
      }
    }

    [XmlElement]
    public string Notes
    {
      get => this._notes;
      set
      {
        this._notes = value;
        this._NotifyPropertyChanged("Notes");
      }
    }

    [XmlElement]
    public Decimal? OversAndShorts
    {
      get => this._oversAndShorts;
      set
      {
        this._oversAndShorts = value;
        this._NotifyPropertyChanged("OversAndShorts");
        this._NotifyPropertyChanged("Receipts");
        // A null or zero value leaves the other fields alone. Any other value clears Visitor, Name
        // and the four money amounts, and the Insurance = 0 step clears Visitor once more through
        // its own setter.
        Decimal? nullable = this._oversAndShorts;
        Decimal num = 0.0M;
        if (!nullable.HasValue || nullable.GetValueOrDefault() == num)
          return;
        this.Visitor = false;
        this.Name = string.Empty;
        this.Insurance = 0m;
        this.Ownexpense = 0m;
        this.UncollectedInsurance = 0m;
        this.UncollectedOwnexpense = 0m;
      }
    }

    /// <summary>
    /// Combined through GlobalProc.Sum from all five amounts, including overs and shorts; each
    /// amount setter signals this name.
    /// </summary>
    [XmlIgnore]
    public Decimal? Receipts => new Decimal?(GlobalProc.Sum(this._insurance, this._ownexpense, this._uncollectedInsurance, this._uncollectedOwnexpense, this._oversAndShorts));

    [XmlIgnore]
    public bool IsEnabled_NewCheckBox
    {
      // True only when Insurance holds a nonzero value; null or zero gives false.
      get
      {
        Decimal? insurance = this._insurance;
        if (!insurance.HasValue)
          return false;
        Decimal? nullable = insurance;
        Decimal num = 0.0M;
        return nullable.GetValueOrDefault() != num || !nullable.HasValue;
      }
    }

    [XmlIgnore]
    public bool IsEmpty
    {
      // Name and Notes must both equal string.Empty, so a null Name or Notes makes the row count
      // as non-empty. After that, each of the five amounts must be null or zero.
      get
      {
        if (!(this._name == string.Empty && this._notes == string.Empty))
          return false;
        Decimal? insurance1 = this._insurance;
        Decimal num = 0.0M;
        if ((insurance1.GetValueOrDefault() == num & insurance1.HasValue || !this._insurance.HasValue) && ((insurance1 = this._ownexpense).GetValueOrDefault() == num & insurance1.HasValue || !this._ownexpense.HasValue) && ((insurance1 = this._uncollectedInsurance).GetValueOrDefault() == num & insurance1.HasValue || !this._uncollectedInsurance.HasValue))
        {
          insurance1 = this._uncollectedOwnexpense;
          if (insurance1.GetValueOrDefault() == num & insurance1.HasValue || !this._uncollectedOwnexpense.HasValue)
          {
            insurance1 = this._oversAndShorts;
            return insurance1.GetValueOrDefault() == num & insurance1.HasValue || !this._oversAndShorts.HasValue;
          }
        }
        return false;
      }
    }
  }
}
