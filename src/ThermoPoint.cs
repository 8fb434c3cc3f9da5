/*
 * Wraps a KnownPoint_JP as a serializable object with the six state values copied into plain
 * fields, while the region is still read live from the wrapped point.
 */
using System;
using ConsoleApplication1;

[Serializable]
public class ThermoPoint {
    public ConsoleApplication1.KnownPoint_JP point;
    public double T, V, P, U, H, S;

    /// <summary>
    /// The six fields are copied once, so later changes to the wrapped point's values do not show
    /// in T through S.
    /// </summary>
    public ThermoPoint(ConsoleApplication1.KnownPoint_JP point) {
        this.point = point;
        T = point.T;
        V = point.V;
        P = point.P;
        U = point.U;
        H = point.H;
        S = point.S;
    }

    public ThermoPoint(double Temperature, double SpecificVolume) {
        // Goes through KnownPoint_JP's temperature-and-volume constructor, so out-of-range input
        // throws ArgumentException and the other values come from the calculator.
        point = new KnownPoint_JP(Temperature, SpecificVolume);
        T = point.T;
        V = point.V;
        P = point.P;
        U = point.U;
        H = point.H;
        S = point.S;
    }

	/// <summary>
	/// Reading this may trigger the wrapped point's first region lookup.
	/// </summary>
	public REGION region { get { return point.Region; } }

	public override string ToString() {
		return "Temperature: " + T + ", Pressure: " + P + ", Volume: " + V + ", Internal Energy: " + U + ", Enthalpy: " + H + ", Entropy: " + S + ", Region: " + ThermoMath.RegionToString(region);
	}
}
