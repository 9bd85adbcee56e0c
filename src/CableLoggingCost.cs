using Slu.Heureka;
using Slu.Heureka.BaseLayer;
using Slu.Heureka.BaseLayer.ConfigurationHandling;
using Slu.Heureka.BaseLayer.PluginHandling;
using Slu.Heureka.DomainLayer.CommonForestModels;
using Slu.Heureka.DomainLayer.Forest;
using Slu.Heureka.DomainLayer.TreatmentModel;
using Slu.Heureka.DomainLayer.ValueModel;
using System.Collections.Generic;
using System.ComponentModel;

namespace CostFunctionsNorway
{
    /// <summary>
    /// Cost calculator for cable logging
    /// </summary>
    public class CableLoggingCost : CostCalculatorSkogforskAdvanced
    {
        private double _area;
        private double _ayd; //Average yarding distance
        private SlopeType? _slope;
        private int _forwardingDist;

        /// <summary>
        /// Constructor
        /// </summary>
        public CableLoggingCost() : base()
        {
        }

        /// <summary>
        /// Constructor for testing purposes only
        /// </summary>
        /// <param name="cc"></param>
        public CableLoggingCost(IControlCategory cc)
            : base(cc)
        {
        }

        /// <summary>
        /// Name of the plugin
        /// </summary>
        public override string Name
        {
            get
            {
                return "Norwegian";
            }
        }

        #region Properties of the plugin

        /// <summary>
        /// Falling (min/tree)
        /// </summary>
        [PluginSettings]
        [DefaultValue(0.25)]
        [Description("Fell (min/tree)")]
        public double A { get; set; }
        /// <summary>
        /// Falling (min/m3fub)
        /// </summary>
        [PluginSettings]
        [DefaultValue(3d)]
        [Description("Fell (min/m3)")]
        public double B { get; set; }
        /// <summary>
        /// Rig-up and down (min/site)
        /// </summary>
        [PluginSettings]
        [DefaultValue(680d)]
        [Description("Rig-up and down (min/site)")]
        public double C { get; set; }
        /// <summary>
        /// Terminal time (min)
        /// </summary>
        [PluginSettings]
        [DefaultValue(4d)]
        [Description("Terminal time (min/load)")]
        public double D { get; set; }
        /// <summary>
        /// Line speed (m/min)
        /// </summary>
        [PluginSettings]
        [DefaultValue(90d)]
        [Description("Line speed (m/min)")]
        public double E { get; set; }
        /// <summary>
        /// Load size (m3)
        /// </summary>
        [PluginSettings]
        [DefaultValue(1d)]
        [Description("Load size (m3fub/load)")]
        public double F { get; set; }
        /// <summary>
        /// Processing at processing site (min/tree)
        /// </summary>
        [PluginSettings]
        [DefaultValue(0.1)]
        [Description("Process at landing (min/tree)")]
        public double G { get; set; }
        /// <summary>
        /// Processing at processing site (min/m3fub)
        /// </summary>
        [PluginSettings]
        [DefaultValue(1d)]
        [Description("Process at landing (min/m3)")]
        public double H { get; set; }
        /// <summary>
        /// Hour cost for falling and processing at processing site
        /// </summary>
        [PluginSettings]
        [DefaultValue(300d)]
        [Description("")]
        public double HourCostFelling { get; set; }
        /// <summary>
        /// Hour cost for rig-up and down
        /// </summary>
        [PluginSettings]
        [DefaultValue(600d)]
        [Description("")]
        public double HourCostRigging { get; set; }
        /// <summary>
        /// Hour cost for yarding
        /// </summary>
        [PluginSettings]
        [DefaultValue(1500d)]
        [Description("")]
        public double HourCostYarding { get; set; }
        /// <summary>
        /// Hour cost for processing at processing site
        /// </summary>
        [PluginSettings]
        [DefaultValue(1250d)]
        [Description("")]
        public double HourCostProcessingAtLanding { get; set; }
        /// <summary>
        /// Maximum reach for cable
        /// </summary>
        [PluginSettings]
        [DefaultValue(500.0)]
        [Description("Maximum reach (m) for cable")]
        public double MaximumReach { get; set; }
        /// <summary>
        /// Utilization degree
        /// </summary>
        [PluginSettings]
        [DefaultValue(0.9)]
        [Description("Utilization degree expressed as proportion")]
        public double SystemUtilization { get; set; }

        #endregion

        /// <summary>
        /// Initialize plugin
        /// </summary>
        protected override void Initialize(TreatmentUnit tUnit, int period, Treatment treatment, IList<Result> results, FellingValue value)
        {
            base.Initialize(tUnit, period, treatment, results, value);

            //Find TreatmentData of selected results
            int res = period == 0 ? 0 : period - tUnit.StartPeriod;
            object[] tData = results[res].Treatment(typeof(TreatmentData));
            int i = FindFirstCuttingTreatment(tData);
            CalculateBasicVariables((TreatmentData)tData[i], value);
            _area = tUnit.AreaFactor;
            // Slope is captured after base initialization so the harvester cost compares against
            // the value set for this unit.
            _slope = Slope;
            // AYD is read from a user-defined stand column and has no default, so a missing value
            // stops the calculation here.
            if (tUnit.StandObjectData.UserDefined10 == null)
            {
                throw new HeurekaDBErrorException("Average yarding distance (AYD) is missing " +
                    "(Treatmentunit " + tUnit.Description + ", must be supplied when using Norwegian " +
                    "cost function. Use standregister column UserDefined10");
            }
            _ayd = (double)tUnit.StandObjectData.UserDefined10;
        }

        /// <summary>
        /// Calculate cost of forwarding in final felling
        /// </summary>
        /// <returns></returns>
        protected override double ForwarderCostFinalFelling()
        {
            //Forwarding cost is zero when TerrainTransportDistance is zero, otherwise calculated in 
            //the base class (CostCalculatorSkogforskAdvanced)
            //In reality, no forwarding is carried out in cable logging in Norway.
            if (TerrainTransportDistance > 0.0)
            {
                return base.ForwarderCostFinalFelling();
            }
            return 0.0;
        }

        /// <summary>
        /// Function to compute cost of harvesting in final felling using cable logging for steep slopes
        /// </summary>
        /// <returns></returns>
        protected override double HarvesterCostFinalFelling()
        {
            // A zero slope type means the stand has no slope class, and the cable/harvester choice
            // cannot be made.
            if (Slope == 0)
            {
                throw new HeurekaModelErrorException("SlopeType is missing is missing for treatment unit " +
                    this.TreatmentUnit.Description);
            }
            // Stands below steep fall back to the base class harvester cost, so cable rates apply
            // only from steep upward.
            if (_slope < SlopeType.steep)
            {
                return base.HarvesterCostFinalFelling();
            }
            // The cable must reach twice the average yarding distance; with default reach 500 m,
            // an AYD above 250 m is priced out.
            if (_slope >= SlopeType.steep && 2 * _ayd > MaximumReach)
            {
                // More than Maximum reach (m); a prohibitively high cost is returned
                return 1e9;
            }
            // Felling time in min/m3: per-tree time spread over the average tree volume plus the
            // per-m3 time. With the defaults and 0.5 m3 trees, (0.25 + 3*0.5)/0.5 = 3.5 min/m3.
            double fellingTime = (A + (B * AverageVolumeOfFelledTrees)) / AverageVolumeOfFelledTrees;
            // Rigging time per site is spread over the stand's total felled volume (per-hectare
            // volume times area factor), so it is zero-volume or zero-area sensitive: either gives
            // division by zero.
            double riggingTime = C / (FelledVolumeM3f * _area);
            // Yarding time per m3: terminal time plus a round trip of twice the average yarding
            // distance at line speed, divided by load size. With defaults and AYD 200 m, (4 +
            // 400/90)/1 ≈ 8.44 min/m3.
            double yardingTime = (D + 2 * _ayd / E) / F;
            double processingTime = (G + H * AverageVolumeOfFelledTrees) / AverageVolumeOfFelledTrees;
            // Each stage rate in min/m3 is priced at its hourly cost, summed, scaled by felled
            // volume and divided by 60 to turn minutes into hours.
            double cost = FelledVolumeM3f * (fellingTime * HourCostFelling + riggingTime * HourCostRigging + yardingTime
                * HourCostYarding + processingTime * HourCostProcessingAtLanding) / 60;
            //To include a utilization percentage of the link.
            if (SystemUtilization > 0.0)
            {
                // Dividing by a proportion below 1 raises cost to cover idle time, e.g. 0.9 adds
                // about 11%; zero or negative utilization leaves the cost unadjusted.
                cost /= SystemUtilization;
            }
            return cost;
        }

        public double CalculateHarvestCostForTesting(double area, double ayd,
            double felledVolM3fubPerHa, double avgVolPerTreeM3fub, SlopeType slope,
            bool intermediateCorridorFeasible)
        {
            // Sets the state Initialize would normally set, so the harvester cost can be computed
            // without a treatment unit; the corridor flag is not used.
            _ayd = ayd;
            _area = area;
            FelledVolumeM3f = felledVolM3fubPerHa;
            AverageVolumeOfFelledTrees = avgVolPerTreeM3fub;
            Slope = slope;
            _slope = slope;
            return HarvesterCostFinalFelling();
        }
    }
}
