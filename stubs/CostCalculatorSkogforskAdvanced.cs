// A plain stand-in for the host's base cost calculator and for the part of the host that runs a plug-in.
// Its harvester and forwarder costs are simple formulas in place of the host's own cost model.
using Slu.Heureka.BaseLayer;
using Slu.Heureka.BaseLayer.ConfigurationHandling;
using Slu.Heureka.BaseLayer.PluginHandling;
using Slu.Heureka.DomainLayer.CommonForestModels;
using Slu.Heureka.DomainLayer.Forest;
using Slu.Heureka.DomainLayer.TreatmentModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Slu.Heureka.DomainLayer.ValueModel
{
    public class FellingValue
    {
    }

    public class CostCalculatorSkogforskAdvanced
    {
        public CostCalculatorSkogforskAdvanced()
        {
            // The host gives every plug-in setting its default value.
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                DefaultValueAttribute value = property.GetCustomAttribute<DefaultValueAttribute>();
                if (value != null && property.IsDefined(typeof(PluginSettingsAttribute)))
                {
                    property.SetValue(this, value.Value);
                }
            }
        }

        public CostCalculatorSkogforskAdvanced(IControlCategory cc) : this()
        {
        }

        public virtual string Name
        {
            get
            {
                return "Base";
            }
        }

        protected TreatmentUnit TreatmentUnit { get; private set; }
        protected SlopeType Slope { get; set; }
        protected double TerrainTransportDistance { get; private set; }
        /// <summary>
        /// Felled volume (m3fub/ha)
        /// </summary>
        protected double FelledVolumeM3f { get; set; }
        /// <summary>
        /// Average volume of felled trees (m3fub)
        /// </summary>
        protected double AverageVolumeOfFelledTrees { get; set; }

        /// <summary>
        /// Cost per ha of a treatment unit's final felling, as the host asks for it
        /// </summary>
        public double CostFinalFelling(TreatmentUnit tUnit, int period, Treatment treatment, IList<Result> results, FellingValue value)
        {
            Initialize(tUnit, period, treatment, results, value);
            return HarvesterCostFinalFelling() + ForwarderCostFinalFelling();
        }

        protected virtual void Initialize(TreatmentUnit tUnit, int period, Treatment treatment, IList<Result> results, FellingValue value)
        {
            TreatmentUnit = tUnit;
            Slope = tUnit.StandObjectData.Slope;
            TerrainTransportDistance = tUnit.StandObjectData.TerrainTransportDistance;
        }

        protected int FindFirstCuttingTreatment(object[] tData)
        {
            return Array.FindIndex(tData, t => ((TreatmentData)t).FelledVolume > 0.0);
        }

        protected void CalculateBasicVariables(TreatmentData data, FellingValue value)
        {
            FelledVolumeM3f = data.FelledVolume;
            AverageVolumeOfFelledTrees = data.FelledVolume / data.FelledStems;
        }

        protected virtual double HarvesterCostFinalFelling()
        {
            return FelledVolumeM3f * (20.0 + 5.0 / AverageVolumeOfFelledTrees);
        }

        protected virtual double ForwarderCostFinalFelling()
        {
            return FelledVolumeM3f * (30.0 + 0.1 * TerrainTransportDistance);
        }
    }
}
