using System;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// The units a temperature, or the speed of sound at it, can be read in.
    /// </summary>
    public enum TemperatureTypes
    {
        Celsius,
        Fahrenheit,
        MeterPerSecond,
        FeetPerSecond
    }

    /// <summary>
    /// The project's air temperature, which sets the speed of sound that delay units use.
    /// </summary>
    public class TemperatureValue
    {
        private const double FeetPerMeter = 3.28084;

        public TemperatureValue(double celsius = 20.0)
        {
            Celsius = celsius;
        }

        public double Celsius { get; set; }

        /// <summary>
        /// The temperature, or the speed of sound in dry air at it: 331.3 m/s at 0 °C, rising
        /// with the square root of the absolute temperature (343.2 m/s at 20 °C).
        /// </summary>
        public double GetValueTo(TemperatureTypes type)
        {
            double metersPerSecond = 331.3 * Math.Sqrt(1.0 + Celsius / 273.15);
            switch (type)
            {
                case TemperatureTypes.Fahrenheit:
                    return Celsius * 9.0 / 5.0 + 32.0;
                case TemperatureTypes.MeterPerSecond:
                    return metersPerSecond;
                case TemperatureTypes.FeetPerSecond:
                    return metersPerSecond * FeetPerMeter;
                default:
                    return Celsius;
            }
        }

        /// <summary>
        /// Sets the temperature from a value in the given temperature unit.
        /// </summary>
        public void SetValueFrom(double value, TemperatureTypes type)
        {
            Celsius = type == TemperatureTypes.Fahrenheit ? (value - 32.0) * 5.0 / 9.0 : value;
        }
    }
}
