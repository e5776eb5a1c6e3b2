/*
 * Holds the tuning values for the angle-based speed control and builds them from five presets. The
 * presets share every value except MinGain, the lowest mouse speed allowed. ISerializable is
 * implemented by hand: GetObjectData writes each field under its own key and the serialization
 * constructor reads the same keys back. TestForPreset rebuilds each preset in turn and compares it
 * with the current values to find which one, if any, they match.
 */
using System;
using System.Runtime.Serialization;

namespace AngleMouse
{
    /// <summary>
    /// HardlyAny to WayTooMany must stay consecutive numbers, because TestForPreset walks them with
    /// ++ from HardlyAny up to WayTooMany.
    /// </summary>
    public enum PresetType
    {
        None = 0,
        HardlyAny = 1,
        AFew = 2,
        Some = 3,
        Many = 4,
        WayTooMany = 5
    }

    [Serializable]
    public class Options : ISerializable
    {
        public bool IsActive;
        public bool UsePointerAcceleration;
        public double DistanceThreshold; // pixels
        public int QueueLength; // moves
        public int MinGaussianStdev;
        public int MaxGaussianStdev;
        public uint MinGain; // mouse speed 1-20
        public uint MaxGain; // mouse speed 1-20

        public Options(PresetType preset)
        {
            IsActive = false;
            UsePointerAcceleration = false;
            DistanceThreshold = 8.0;
            QueueLength = 17;
            MinGaussianStdev = 5;
            MaxGaussianStdev = 17;
            MaxGain = 14;

            // the more corrections, the lower the mouse speed may fall
            switch (preset)
            {
                case PresetType.HardlyAny:
                    MinGain = 12;
                    break;

                case PresetType.AFew:
                    MinGain = 10;
                    break;

                case PresetType.Some:
                    MinGain = 8;
                    break;

                case PresetType.Many:
                    MinGain = 5;
                    break;

                // None and WayTooMany both land here, so both give MinGain 2, the lowest of the
                // presets.
                default:
                    MinGain = 2;
                    break;
            }
        }

        /// <summary>
        /// Each key must match one written by GetObjectData; SerializationInfo throws when a
        /// requested key is missing. A new field therefore needs a matching line in both methods.
        /// </summary>
        public Options(SerializationInfo info, StreamingContext context)
        {
            IsActive = info.GetBoolean("IsActive");
            UsePointerAcceleration = info.GetBoolean("UsePointerAcceleration");
            DistanceThreshold = info.GetDouble("DistanceThreshold");
            QueueLength = info.GetInt32("QueueLength");
            MinGaussianStdev = info.GetInt32("MinGaussianStdev");
            MaxGaussianStdev = info.GetInt32("MaxGaussianStdev");
            MinGain = info.GetUInt32("MinGain");
            MaxGain = info.GetUInt32("MaxGain");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("IsActive", IsActive);
            info.AddValue("UsePointerAcceleration", UsePointerAcceleration);
            info.AddValue("DistanceThreshold", DistanceThreshold);
            info.AddValue("QueueLength", QueueLength);
            info.AddValue("MinGaussianStdev", MinGaussianStdev);
            info.AddValue("MaxGaussianStdev", MaxGaussianStdev);
            info.AddValue("MinGain", MinGain);
            info.AddValue("MaxGain", MaxGain);
        }

        /// <summary>
        /// Gets the preset whose values equal these, IsActive aside, or PresetType.None.
        /// </summary>
        public PresetType TestForPreset()
        {
            for (PresetType preset = PresetType.HardlyAny; preset <= PresetType.WayTooMany; preset++)
            {
                Options o = new Options(preset);
                // IsActive is left out, so an active and an inactive copy of a preset match alike.
                // DistanceThreshold is a double compared with ==, so a change of even a fraction
                // of a pixel gives None.
                if (o.UsePointerAcceleration == UsePointerAcceleration &&
                    o.DistanceThreshold == DistanceThreshold &&
                    o.QueueLength == QueueLength &&
                    o.MinGaussianStdev == MinGaussianStdev &&
                    o.MaxGaussianStdev == MaxGaussianStdev &&
                    o.MinGain == MinGain &&
                    o.MaxGain == MaxGain)
                {
                    return preset;
                }
            }
            // Reached when any value differs from every preset. It is never returned for values
            // built with preset None, because those equal WayTooMany.
            return PresetType.None;
        }
    }
}
