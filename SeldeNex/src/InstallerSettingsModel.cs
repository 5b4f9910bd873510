/*
 * Holds installer-level inverter and battery settings, where nearly every value is nullable so an
 * unset field can be told apart from one set to zero or false. BattChargeSettings and
 * BattFloatSettings are small value groups with value-based Equals and GetHashCode, and each
 * clones with a shallow copy. InstallerSettings.Clone builds an independent copy by cloning those
 * groups and copying the two arrays, so edits to the copy do not reach the source. Sync reconciles
 * the battery identity fields: it derives manufacturer and model from BatteryType, or BatteryType
 * from the model, when only one side is filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static SeldeNex.Enums.SystemStatusEnums;

namespace SeldeNex
{
    public class BattChargeSettings : ICloneable
    {

        /// <summary>
        /// These accessors map null to 0 and never return null. Equals still compares the nullable
        /// fields, so a null value and 0 are not equal.
        /// </summary>
        public double VoltageValue => this.Voltage.GetValueOrDefault();
        public double CurrentValue => this.Current.GetValueOrDefault();

        public double? Voltage { get; set; }
        public double? Current { get; set; }

        public override int GetHashCode()
        {
            // Truncates each value to int before combining them: Voltage 52.8 and Current 10.5
            // give 5*52 + 7*10 + 11 = 341. Equal objects always share a hash; values that differ
            // only in their fractions collide. The hash depends on settable properties, so an
            // instance must not change while it is a key in a hashed collection.
            return 5 * (int)this.VoltageValue + 7 * (int)this.CurrentValue + 11;
        }
        public override bool Equals(object obj)
        {
            // For any other type, including null, this falls back to object.Equals, which compares
            // references and so returns false.
            if (!(obj is BattChargeSettings))
                return base.Equals(obj);

            var cmp = obj as BattChargeSettings;
            // Nullable == is true when both sides are null or when both hold the same value.
            return cmp.Voltage == Voltage && cmp.Current == Current;
        }

        public object Clone()
        {
            // this one should be enough as all properties are value types
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Groups float-charge values: like BattChargeSettings, plus Time and index, all of which take
    /// part in Equals and GetHashCode.
    /// </summary>
    public class BattFloatSettings : ICloneable
    {
        public double VoltageValue => this.Voltage.GetValueOrDefault();
        public double CurrentValue => this.Current.GetValueOrDefault();
        public int TimeValue => this.Time.GetValueOrDefault();

        public double? Voltage { get; set; }
        public double? Current { get; set; }
        public int? Time { get; set; }
        public BatteryIndex index { get; set; }

        public override int GetHashCode()
        {
            // Example, assuming index has the underlying value 1: Voltage 54.4, Current 5 and Time
            // 60 give 17*54 + 31*5 + 41*60 + 83*1 = 918 + 155 + 2460 + 83 = 3616.
            return 17 * (int)this.VoltageValue + 31 * (int)this.CurrentValue + 41 * this.TimeValue + 83 * (byte)this.index;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is BattFloatSettings))
                return base.Equals(obj);

            var cmp = obj as BattFloatSettings;
            // Two settings with a different index never compare equal, even when all the values
            // match.
            return cmp.Voltage == Voltage && cmp.Current == Current && cmp.Time == Time && cmp.index == this.index;
        }

        public object Clone()
        {
            // this one should be enough as all properties are value types
            return this.MemberwiseClone();
        }
    }


    public class InstallerSettings : ICloneable
    {
        public bool? IsLimitExportPower { get; set; }

        public int? LimitExportPower { get; set; }
        public int? LimitExportPowerUserValue { get; set; }

        public bool? ShadowScan { get; set; }
        public Country? SafetyCountry { get; set; }
        public bool? OffGridCharge { get; set; }
        public bool? BackupOn { get; set; }

        public BattChargeSettings BatteryChargeSettingsAuto { get; set; }
        public BattChargeSettings BatteryDischargeSettingsAuto { get; set; }
        public BattChargeSettings BatteryChargeSettingsCustom { get; set; }
        public BattChargeSettings BatteryDischargeSettingsCustom { get; set; }
        public double? ChargeCurrentOverride { get; set; }
        public double? DischargeCurrentOverride { get; set; }
        public int? MinimumSoC { get; set; }
        public int? MinimumSoCOffGrid { get; set; }

        public DateTime? SetTime { get; set; }
        public double? PowerFactor { get; set; }

        public bool? FloatSettingsEnable { get; set; }

        public BattFloatSettings SetBatteryFloat { get; set; }

        public bool? DredSubscribed { get; set; }
        public int? BatteryCapacity { get; set; }
        public bool[] RelayConnections { get; set; }

        public string[] RelayNames { get; set; }

        public bool? IoTConnectionSetup { get; set; }
        public bool? EnableMobileNetwork { get; set; }
        public string MobileNetworkProviderProfile { get; set; }
        public bool? BMSDetected { get; set; }


        public bool? UpdateFirmware { get; set; }
        public bool? RetrofitMode { get; set; }
        public DateTime? DateTimeUpdated { get; set; }

        public FanMode? fanMode { get; set; }

        public BatteryManufacturer? BatteryManufacturer { get; set; }

        public BatteryModel? BatteryModel { get; set; }

        public BattType? BatteryType { get; set; }

        public object Clone()
        {
            // MemberwiseClone copies every nullable value directly and shares string references.
            // Strings are immutable, so a shared string cannot be changed through either copy. The
            // reference-type members are replaced below.
            var clonedSettings = (InstallerSettings)this.MemberwiseClone();

            // copy mutables
            if (this.DateTimeUpdated.HasValue) clonedSettings.DateTimeUpdated = new DateTime(this.DateTimeUpdated.Value.Ticks);
            // Rebuilding from Ticks keeps the same clock value but sets DateTimeKind.Unspecified,
            // so a Utc or Local kind on the source is not carried to the copy. This applies to
            // DateTimeUpdated above as well.
            if (this.SetTime.HasValue) clonedSettings.SetTime = new DateTime(this.SetTime.Value.Ticks);

            // The ?. operator keeps a null group null in the copy instead of throwing. A non-null
            // group gets its own clone, which is a full copy because it holds only value-type
            // data.
            clonedSettings.BatteryChargeSettingsAuto = (BattChargeSettings)this.BatteryChargeSettingsAuto?.Clone();
            clonedSettings.BatteryDischargeSettingsAuto = (BattChargeSettings)this.BatteryDischargeSettingsAuto?.Clone();
            clonedSettings.BatteryChargeSettingsCustom = (BattChargeSettings)this.BatteryChargeSettingsCustom?.Clone();
            clonedSettings.BatteryDischargeSettingsCustom = (BattChargeSettings)this.BatteryDischargeSettingsCustom?.Clone();

            clonedSettings.SetBatteryFloat = (BattFloatSettings)this.SetBatteryFloat?.Clone();

            // ToArray creates a new array with the same elements, so toggling or renaming a relay
            // on the copy leaves the source untouched.
            clonedSettings.RelayConnections = this.RelayConnections?.ToArray<bool>();
            clonedSettings.RelayNames = this.RelayNames?.ToArray<string>();

            return clonedSettings;
        }

        /// <summary>
        /// Fills in the missing half of the battery identity. "Set" means non-null and not the
        /// enum's default value, since GetValueOrDefault turns null into that default. When both
        /// BatteryType and BatteryManufacturer are set, or neither is, nothing changes. The method
        /// never checks that an existing type, manufacturer and model agree.
        /// </summary>
        public void Sync()
        {
            // A type is known but no manufacturer, so manufacturer and model are derived from the
            // type. BatteryType.Value cannot throw here, because a non-default value implies
            // HasValue.
            if (this.BatteryType.GetValueOrDefault() != default(SeldeNex.BattType) && this.BatteryManufacturer.GetValueOrDefault() == default(SeldeNex.BatteryManufacturer))
            {
                switch (this.BatteryType.Value)
                {
                    // Types that are not listed leave manufacturer and model as they are.
                    default:
                        break;
                    case SeldeNex.BattType.None:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.None;
                        this.BatteryModel = SeldeNex.BatteryModel.None;
                        break;
                    case SeldeNex.BattType.Unknown:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.Unknown;
                        this.BatteryModel = SeldeNex.BatteryModel.Unknown;
                        break;
                    case SeldeNex.BattType.Custom:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.Custom;
                        this.BatteryModel = SeldeNex.BatteryModel.Custom;
                        break;
                    // Both LG type values map to the single model LG_RESU_6_5, and both Pylon
                    // values below map to Pylon_US2000A, so the specific model cannot be recovered
                    // from the type.
                    case SeldeNex.BattType.LG_Resu_V1:
                    case SeldeNex.BattType._LG_V2:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.LG;
                        this.BatteryModel = SeldeNex.BatteryModel.LG_RESU_6_5;
                        break;
                    case SeldeNex.BattType.Pylon_US2000A:
                    case SeldeNex.BattType._Pylon_V2:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.Pylon;
                        this.BatteryModel = SeldeNex.BatteryModel.Pylon_US2000A;
                        break;
                    case SeldeNex.BattType.Lead_Acid_Flooded:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.LeadAcid;
                        this.BatteryModel = SeldeNex.BatteryModel.LeadAcid_Flooded;
                        break;
                    case SeldeNex.BattType.Lead_Acid_Sealed:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.LeadAcid;
                        this.BatteryModel = SeldeNex.BatteryModel.LeadAcid_Sealed;
                        break;
                    case SeldeNex.BattType.SimpliPHi_2_6:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.SimpliPHi;
                        this.BatteryModel = SeldeNex.BatteryModel.SimpliPHi_2_6;
                        break;
                    case SeldeNex.BattType.SimpliPHi_3_4:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.SimpliPHi;
                        this.BatteryModel = SeldeNex.BatteryModel.SimpliPHi_3_4;
                        break;
                    case SeldeNex.BattType.Redflow_V1:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.Redflow;
                        this.BatteryModel = SeldeNex.BatteryModel.Redflow_V1;
                        break;
                    case SeldeNex.BattType.AquionAspen48S2_2:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.Aquion;
                        this.BatteryModel = SeldeNex.BatteryModel.Aquion_Aspen_48S_2_2;
                        break;
                    case SeldeNex.BattType.AquionS20P:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.Aquion;
                        this.BatteryModel = SeldeNex.BatteryModel.Aquion_S20P;
                        break;
                    case SeldeNex.BattType.AquionS30:
                        this.BatteryManufacturer = SeldeNex.BatteryManufacturer.Aquion;
                        this.BatteryModel = SeldeNex.BatteryModel.Aquion_S30;
                        break;
                }
            }
            else if (this.BatteryType.GetValueOrDefault() == default(SeldeNex.BattType) && this.BatteryManufacturer.GetValueOrDefault() != default(SeldeNex.BatteryManufacturer))
            {
                // Works the other way: a manufacturer is set but no type, so the type comes from
                // BatteryModel alone, and the manufacturer serves only as the gate. A null
                // BatteryModel is read as that enum's default and matches whichever case has that
                // value. Models that are not listed leave BatteryType unchanged.
                switch (this.BatteryModel.GetValueOrDefault())
                {
                    case SeldeNex.BatteryModel.None:
                        this.BatteryType = SeldeNex.BattType.None;
                        break;
                    case SeldeNex.BatteryModel.Unknown:
                        this.BatteryType = SeldeNex.BattType.Unknown;
                        break;
                    case SeldeNex.BatteryModel.Custom:
                        this.BatteryType = SeldeNex.BattType.Custom;
                        break;
                    // Every LG model maps back to LG_Resu_V1, never to _LG_V2. Example: type null,
                    // manufacturer LG and model LG_RESU_10 give BatteryType LG_Resu_V1. A later
                    // Sync then changes nothing, since both sides are now set.
                    case SeldeNex.BatteryModel.LG_RESU_6_4Ex:
                    case SeldeNex.BatteryModel.LG_RESU_3_3:
                    case SeldeNex.BatteryModel.LG_RESU_6_5:
                    case SeldeNex.BatteryModel.LG_RESU_10:
                    case SeldeNex.BatteryModel.LG_RESU_Plus:
                    case SeldeNex.BatteryModel.LG_M48063P3S:
                    case SeldeNex.BatteryModel.LG_M48126P3S:
                        this.BatteryType = SeldeNex.BattType.LG_Resu_V1;
                        break;
                    // Both Pylon models map to the type Pylon_US2000A.
                    case SeldeNex.BatteryModel.Pylon_US2000A:
                    case SeldeNex.BatteryModel.Pylon_US2000B:
                        this.BatteryType = SeldeNex.BattType.Pylon_US2000A;
                        break;
                    case SeldeNex.BatteryModel.LeadAcid_Flooded:
                        this.BatteryType = SeldeNex.BattType.Lead_Acid_Flooded;
                        break;
                    case SeldeNex.BatteryModel.LeadAcid_Sealed:
                        this.BatteryType = SeldeNex.BattType.Lead_Acid_Sealed;
                        break;
                    case SeldeNex.BatteryModel.SimpliPHi_2_6:
                        this.BatteryType = SeldeNex.BattType.SimpliPHi_2_6;
                        break;
                    case SeldeNex.BatteryModel.SimpliPHi_3_4:
                        this.BatteryType = SeldeNex.BattType.SimpliPHi_3_4;
                        break;
                    case SeldeNex.BatteryModel.Redflow_V1:
                        this.BatteryType = SeldeNex.BattType.Redflow_V1;
                        break;
                    case SeldeNex.BatteryModel.Aquion_Aspen_48S_2_2:
                        this.BatteryType = SeldeNex.BattType.AquionAspen48S2_2;
                        break;
                    case SeldeNex.BatteryModel.Aquion_S20P:
                        this.BatteryType = SeldeNex.BattType.AquionS20P;
                        break;
                    case SeldeNex.BatteryModel.Aquion_S30:
                        this.BatteryType = SeldeNex.BattType.AquionS30;
                        break;
                }
            }
        }
    }
}
