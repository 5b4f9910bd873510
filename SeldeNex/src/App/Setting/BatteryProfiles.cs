/*
 * Maps a battery's identity to an IBatteryDefault that holds its charge, discharge, float, minimum
 * state-of-charge and capacity defaults. There are two lookups. One takes a manufacturer and a
 * model, and the other takes a single BattType value. Each branch builds a new profile object, so
 * neither lookup returns null. Unsupported input falls back to a private profile in which every
 * value is zero, and a model not matched within a known manufacturer gets that manufacturer's
 * last-listed profile.
 */
using SeldeNex.Defaults;
using SeldeNex.App.Status;

namespace SeldeNex.App.Setting
{
    public static class BatteryProfiles
    {
        /// <summary>
        /// Branches on the manufacturer first and only then compares the model for equality. A
        /// model from another family is not detected and simply gets the branch's fallback. For
        /// example, Aquion with LeadAcid_Flooded returns the Aquion S30 profile.
        /// </summary>
        public static IBatteryDefault GetBatteryDefaults(BatteryManufacturer manufacturer, BatteryModel model)
        {
            switch (manufacturer)
            {
                case BatteryManufacturer.Aquion:
                    {
                        if (model == BatteryModel.Aquion_Aspen_48S_2_2)
                        {
                            return new AquionAspen48S2_2Default();
                        }
                        else if (model == BatteryModel.Aquion_S20P)
                        {
                            return new AquionS20PDefault();
                        }
                        else
                        {
                            // Every Aquion model other than the two above lands here, including
                            // models that do not belong to Aquion.
                            return new AquionS30Default();
                        }
                    }
                case BatteryManufacturer.LeadAcid:
                    {
                        if (model == BatteryModel.LeadAcid_Flooded)
                        {
                            return new LeadAcidFloodedDefault();
                        }
                        else
                        {
                            // Any model other than Flooded, including a mismatched one, is treated
                            // as sealed lead-acid.
                            return new LeadAcidSealedDefault();
                        }
                    }
                case BatteryManufacturer.SimpliPHi:
                    {
                        if (model == BatteryModel.SimpliPHi_2_6)
                        {
                            return new SimpliPHi_2_6Default();
                        }
                        else
                        {
                            // Any model other than the 2.6 gets the 3.4 profile.
                            return new SimpliPHi_3_4Default();
                        }
                    }
                case BatteryManufacturer.LG:
                    {
                        // Any other LG model gets the RESU 10 profile.
                        if (model == BatteryModel.LG_RESU_3_3)
                        {
                            return new LGRESU3_3Default();
                        }
                        else if (model == BatteryModel.LG_RESU_6_4Ex)
                        {
                            return new LGRESU6_4Default();
                        }
                        else if (model == BatteryModel.LG_RESU_6_5)
                        {
                            return new LGRESU6_5Default();
                        }
                        else if (model == BatteryModel.LG_RESU_Plus)
                        {
                            return new LGRESUPlusDefault();
                        }
                        else if (model == BatteryModel.LG_M48063P3S)
                        {
                            return new LGM48063P3SDefault();
                        }
                        else if (model == BatteryModel.LG_M48126P3S)
                        {
                            return new LGM48126P3SDefault();
                        }
                        else
                        {
                            return new LGRESU10Default();
                        }
                    }
                case BatteryManufacturer.Pylon:
                    {
                        // The model is never consulted here, so every Pylon selection returns the
                        // U2000A profile.
                        return new PylonU2000ADefault();
                    }
                // A manufacturer with no case above gets the zero-valued profile instead of an
                // exception.
                default:
                    {
                        // none or not supported
                        return new NoneBatteryDefault();
                    }
            }
        }

        /// <summary>
        /// Returns one profile per listed type, with no per-family fallback. Only the lead-acid,
        /// SimpliPHi and Aquion types have cases, and every other value reaches the default.
        /// </summary>
        public static IBatteryDefault GetBatteryDefaults(BattType type)
        {
            switch (type)
            {
                case BattType.Lead_Acid_Flooded:
                    {
                        return new LeadAcidFloodedDefault();
                    }
                case BattType.Lead_Acid_Sealed:
                    {
                        return new LeadAcidSealedDefault();
                    }

                case BattType.SimpliPHi_2_6:
                    {
                        return new SimpliPHi_2_6Default();
                    }
                case BattType.SimpliPHi_3_4:
                    {
                        return new SimpliPHi_3_4Default();
                    }
                case BattType.AquionAspen48S2_2:
                    {
                        return new AquionAspen48S2_2Default();
                    }
                case BattType.AquionS20P:
                    {
                        return new AquionS20PDefault();
                    }
                case BattType.AquionS30:
                    {
                        return new AquionS30Default();
                    }
                // Any BattType without a case above, whatever its family, receives the zero-valued
                // profile here.
                default:
                    {
                        // none or not supported
                        return new NoneBatteryDefault();
                    }
            }
        }

        /// <summary>
        /// Every property returns zero, so the voltage and current limits, float settings, minimum
        /// SoC and Capacity all read as 0 when no battery is chosen or it is unsupported. Being
        /// private, it can only be obtained through the two lookups above.
        /// </summary>
        private class NoneBatteryDefault : IBatteryDefault
        {
            public double ChargeMaxVoltage { get { return 0.0; } }
            public double ChargeMaxCurrent { get { return 0.0; } }

            public double DischargeMinVoltage { get { return 0.0; } }
            public double DischargeMaxCurrent { get { return 0.0; } }

            public int MinimumSoC { get { return 0; } }

            public double FloatVoltage { get { return 0.0; } }
            public double FloatCurrent { get { return 0.0; } }
            public int FloatTimeInMinutes { get { return 0; } }

            public int Capacity { get { return 0; } }
        }

    }
}
