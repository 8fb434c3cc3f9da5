/*
 * Computes thermodynamic properties of water from a dimensionless Helmholtz free energy split into
 * an ideal-gas part (Phio) and a residual part (Phir), together with their first derivatives. The
 * caller sets the state fields first: T, tao and delta for every getter, plus rho for GetPRelated.
 * SaturatedVapor and SaturatedLiquid can supply rho and delta on the saturation curve from T
 * alone, but they never set tao. The four public getters then combine the private sums, and
 * nothing is cached, so each call re-evaluates every series from the current fields.
 */
using System;
using UnityEngine;

public class EquationsForPressure {
	/// <summary>
	/// delta is the reduced density rho/rhoc, and tao is the inverse reduced temperature the series
	/// are evaluated at; both must be positive because Phio takes their logarithms.
	/// </summary>
	public double T, V, P, rho, delta, tao;
	public double Tc = 647.096; //K 
	public double rhoc = 322; //kg/m^3
	/// <summary>
	/// With rho in kg/m^3 and T in K, this R makes GetPRelated return kPa, GetURelated and
	/// GetHRelated return kJ/kg, and GetSRelated return kJ/kgK.
	/// </summary>
	double R = 0.46151805; //kJ/kgK
	double M = 18.015268; //kg/kmol
	double Rm = 8.314472; //kJ/kmolK
	float Tr;
	
	/// <summary>
	/// Residual coefficients, read by index: entries 0-6 are plain power terms, whose ci of zero is
	/// never used, and entries 7-50 also carry the factor exp(-delta^ci).
	/// </summary>
	float[] ci = new float[51] {0,0,0,0,0,0,0,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,2,2,2,2,2,2,2,2,2,2,2,2,2,2,2,2,2,2,2,2,3,3,3,3,4,6,6,6,6};
	float[] di = new float[51] {1,1,1,2,2,3,4,1,1,1,2,2,3,4,4,5,7,9,10,11,13,15,1,2,2,2,3,4,4,4,5,6,6,7,9,9,9,9,9,10,10,12,3,4,4,5,14,3,6,6,6};
	float[] ti = new float[51] {-0.5f,0.875f,1,0.5f,0.75f,0.375f,1,4,6,12,1,5,4,2,13,9,3,4,11,4,13,1,7,1,9,10,10,3,7,10,10,6,10,10,1,2,3,4,8,6,9,8,16,22,23,23,10,50,44,46,50};
	double[] ni = new double[51] {0.012533547935523, 7.8957634722828, -8.7803203303561, 0.31802509345418, -0.26145533859358, -0.0078199751687981, 0.0088089493102134, -0.66856572307965, 0.20433810950965, -0.000066212605039687, -0.19232721156002, -0.25709043003438, 0.16074868486251, -0.040092828925807, 0.00000039343422603254, -0.0000075941377088144, 0.00056250979351888, -0.000015608652257135, 0.0000000011537996422951, 0.00000036582165144204, -0.0000000000013251180074668, -0.00000000062639586912454, -0.10793600908932, 0.017611491008752, 0.22132295167546, -0.40247669763528, 0.58083399985759, 0.0049969146990806, -0.031358700712549, -0.74315929710341, 0.47807329915480, 0.020527940895948, -0.13636435110343, 0.014180634400617, 0.0083326504880713, -0.029052336009585, 0.038615085574206, -0.020393486513704, -0.0016554050063734, 0.0019955571979541, 0.00015870308324157, -0.000016388568342530, 0.043613615723811, 0.034994005463765, -0.076788197844621, 0.022446277332006, -0.000062689710414685, -0.00000000055711118565645, -0.19905718354408, 0.31777497330738, -0.11841182425981};
	float[] di2 = new float[3] {3,3,3};
	float[] ti2 = new float[3] {0,1,4};
	/// <summary>
	/// Three Gaussian-bell terms, each centred at delta = epsiloni and tao = gammai with widths
	/// alphai and betai.
	/// </summary>
	double[] ni2 = new double[3] {-31.306260323435, 31.546140237781, -2521.3154341695};
	
	/// <summary>
	/// Two terms built around delta = 1, tao = 1, using the ai, bi, Bi, Ci, Di, Ai and betaia
	/// arrays at the same index.
	/// </summary>
	double[] ni2a = new double[2] {-0.14874640856724, 0.31806110878444};
	float[] alphai = new float[3] {20,20,20};
	float[] betai = new float[3] {150,150,250};
	float[] betaia = new float[2] {0.3f,0.3f};
	float[] gammai = new float[3] {1.21f,1.21f,1.25f};
	float[] epsiloni = new float[3] {1,1,1};
	
	float[] ai = new float[2] {3.5f,3.5f};
	float[] bi = new float[2] {0.85f,0.95f};
	float[] Bi = new float[2] {0.2f,0.2f};
	float[] Ci = new float[2] {28,32};
	float[] Di = new float[2] {700,800};
	float[] Ai = new float[2] {0.32f,0.32f};
	
	/// <summary>
	/// Ideal-gas coefficients: nio[0..2] are the constant, linear and log-tao terms, and only
	/// indices 3-7 pair with gammaio.
	/// </summary>
	double[] nio = new double[8] {-8.32044648201,6.6832105268,3.00632,0.012436,0.97315,1.2795,0.96956,0.24873};
	double[] gammaio = new double[8] {0,0,0,1.28728967,3.53734222,7.74073708,9.24437796,27.5075105};
	
	public double[] uniqueTemps = new double[0];
	public double[] uniqueVolume = new double[0];
	
	public double GetURelated () {
		return R*T*tao*(PhioTao() + PhirTao());
	}
	public double GetHRelated () {
		return R*T*(1+tao*(PhioTao() + PhirTao()) + delta*PhirDelta());
	}
	public double GetSRelated () {
		return R*(tao*(PhioTao() + PhirTao()) - Phio() - Phir());
	}
	/// <summary>
	/// Computes P = rho*R*T*(1 + delta*dPhir/ddelta), so rho and delta must describe the same
	/// density.
	/// </summary>
	public double GetPRelated () {
		return rho * R* T* (1 + delta * PhirDelta());
	}
	
	double Phio() {
		double sum=0;
		// Requires delta > 0 and tao > 0, otherwise Math.Log returns NaN or -infinity.
		sum += Math.Log((float)delta) + nio[0] + nio[1]*tao + nio[2]*Math.Log((float)tao);
		for (int i=3 ; i<8 ; i++ ){
			sum += nio[i] * Math.Log(1-Math.Exp((float)-gammaio[i]*(float)tao));
		}
		return sum;
	}
	
	double PhioTao () {
		double sum=0;
		sum=nio[1]+nio[2]/tao;
		for (int i=3 ; i<8 ; i++ ){
			// Each term is the tao-derivative of ln(1 - e^(-gamma*tao)), rewritten as gamma*(1/(1
			// - e^(-gamma*tao)) - 1).
			sum += nio[i]*gammaio[i]*(Math.Pow(1-Math.Exp((float)-gammaio[i]*(float)tao),-1)-1);
		}
		return sum;
	}

	double Phir () {
		double N1=0;
		double N2=0;
		double N3=0;
		double N4=0;
		for(int i=0 ; i<7 ; i++ ) {
			N1 += ni[i]*Math.Pow((float)delta,di[i])*Math.Pow((float)tao,ti[i]);
		}
		for(int i=7 ; i<51 ; i++ ) {
			N2 += ni[i]*Math.Exp(-Math.Pow((float)delta,ci[i]))*Math.Pow((float)delta,di[i])*Math.Pow((float)tao,ti[i]);
		}
		for(int i=0 ; i<3 ; i++ ) {
			N3 += ni2[i]*Math.Pow((float)delta,di2[i])*Math.Pow((float)tao,ti2[i])*Math.Exp((float)(-alphai[i]*((delta-epsiloni[i])*(delta-epsiloni[i])) - betai[i]*((tao-gammai[i])*(tao-gammai[i]))));
		}
		double NablaTheta,Psi,Theta;
		for(int i=0 ; i<2 ; i++ ) {
			// ((delta-1)^2)^(1/(2*beta)) equals |delta-1|^(1/beta), which stays real when delta <
			// 1, where (delta-1)^(1/beta) would be NaN.
			Theta = (1-tao) + Ai[i]*Math.Pow(Math.Pow((float)delta-1,2),1/(2*betaia[i]));
			Psi = Math.Exp(-Ci[i]*Math.Pow((float)delta-1,2)-Di[i]*Math.Pow((float)tao-1,2));
			NablaTheta = Theta*Theta + Bi[i]*Math.Pow(Math.Pow((float)delta-1,2),ai[i]);
			N4 += ni2a[i]*Math.Pow((float)NablaTheta,bi[i])*delta*Psi;
		}
		
		return N1+N2+N3+N4;
	}

	double PhirDelta () {
		double dN1=0;
		double dN2=0;
		double dN3=0;
		double dN4=0;
		for( int i=0 ; i<7 ; i++ ) {
			dN1 += ni[i] * di[i] * Math.Pow((float)delta,(di[i]-1)) * Math.Pow((float)tao,ti[i]);
		}
		for( int i=7 ; i<51 ; i++ ) {
			// Product rule on delta^d * exp(-delta^c): the derivative is delta^(d-1) *
			// exp(-delta^c) * (d - c*delta^c).
			dN2 += ni[i] * Math.Exp(-Math.Pow((float)delta,ci[i])) * (Math.Pow((float)delta,(di[i]-1))*Math.Pow((float)tao,ti[i])*(di[i] - ci[i]*Math.Pow((float)delta,ci[i])));
		}
		for(int i=0 ; i<3 ; i++ ) {
			dN3 += ni2[i] * Math.Pow((float)delta,di2[i]) * Math.Pow((float)tao,ti2[i]) * Math.Exp((float)(-alphai[i]*((delta-epsiloni[i])*(delta-epsiloni[i])) - betai[i]*((tao-gammai[i])*(tao-gammai[i]))))*( di2[i]/delta - 2*alphai[i]*(delta-epsiloni[i]));
		}
		double Theta,Psi,NablaTheta,dPsi,dTheta,recurring;
		for( int i=0 ; i<2 ; i++ ) {
			
			Theta = (1-tao) + Ai[i]*Math.Pow(Math.Pow((float)delta-1,2),1/(2*betaia[i]));
			Psi = Math.Exp(-Ci[i]*Math.Pow((float)delta-1,2) - Di[i]*Math.Pow((float)tao-1,2));
			NablaTheta = Theta*Theta + Bi[i]*Math.Pow(Math.Pow((float)delta-1,2),ai[i]);
			// recurring is dNablaTheta/ddelta; the (delta-1) factor comes from differentiating
			// (delta-1)^2 inside both powers.
			recurring = (delta-1)*(Ai[i]*Theta*(2/betaia[i])*Math.Pow((float)((delta-1)*(delta-1)),(1/(2*betaia[i])-1)) + 2*Bi[i]*ai[i]*Math.Pow((float)((delta-1)*(delta-1)),(ai[i]-1)));
			dTheta = bi[i] * Math.Pow((float)NablaTheta,(bi[i]-1)) * recurring;
			dPsi = -2*Ci[i]*(delta-1)*Psi;
			// Product rule on NablaTheta^b * delta * Psi, giving NablaTheta^b*(Psi + delta*dPsi) +
			// delta*Psi*d(NablaTheta^b)/ddelta.
			dN4 += ni2a[i] * (Math.Pow((float)NablaTheta,bi[i])*(Psi + delta*dPsi) + dTheta*delta*Psi);	

		}
		
		return dN1+dN2+dN3+dN4;
	}

	double PhirTao() {
		double dtN1=0;
		double dtN2=0;
		double dtN3=0;
		double dtN4=0;

		for(int i=0 ; i<7 ; i++ ) {
			dtN1 += ni[i] * ti[i] * Math.Pow((float)delta,di[i]) * Math.Pow((float)tao,(ti[i]-1));
		}
		for(int i=7 ; i<51 ; i++ ) {
			dtN2 += ni[i] * ti[i] * Math.Pow((float)delta,di[i]) * Math.Pow((float)tao,(ti[i]-1)) * Math.Exp(-Math.Pow((float)delta,ci[i]));
		}
		for(int i=0 ; i<3 ; i++ ) {
			dtN3 += ni2[i] * Math.Pow((float)delta,di2[i]) * Math.Pow((float)tao,ti2[i]) * Math.Exp((float)(-alphai[i]*((delta-epsiloni[i])*(delta-epsiloni[i])) - betai[i]*((tao-gammai[i])*(tao-gammai[i])))) * (ti2[i]/tao - 2*betai[i]*(tao-gammai[i]));
		}
		double Theta,Psi,NablaTheta,dPsi,dTheta;
		for( int i=0 ; i<2 ; i++ ) {
			Theta = (1-tao) + Ai[i]*Math.Pow(Math.Pow((float)delta-1,2),1/(2*betaia[i]));
			Psi = Math.Exp(-Ci[i]*Math.Pow((float)delta-1,2) - Di[i]*Math.Pow((float)tao-1,2));
			NablaTheta = Theta*Theta + Bi[i]*Math.Pow(Math.Pow((float)delta-1,2),ai[i]);
			// Theta depends on tao only through (1-tao), so dNablaTheta/dtao = -2*Theta, and this
			// is the tao-derivative of NablaTheta^b.
			dTheta = -2*Theta*bi[i]*Math.Pow((float)NablaTheta,(bi[i]-1));
			dPsi = -2*Di[i]*(tao-1)*Psi;
			dtN4 += ni2a[i] * delta * (dTheta*Psi + Math.Pow((float)NablaTheta,bi[i])*dPsi);	

		}
		
		return dtN1+dtN2+dtN3+dtN4;
	}

	public void SaturatedVapor () {
		// T must not exceed Tc: above it tau < 0, and the fractional powers return NaN.
		double Tr = T/Tc;
		double tau = 1-Tr;
		double[] ni = new double[6] {-2.0315024, -2.6830294, -5.38626492, -17.2991605, -44.7586581, -63.9201063};
		// Gives ln(rho/rhoc) as a sum of powers of tau. At T = Tc, tau = 0, every term vanishes,
		// and rho = rhoc, so delta = 1.
		rho = Math.Exp((float)(ni[0]*Math.Pow((float)tau,1/3f) + ni[1]*Math.Pow((float)tau,2/3f) + ni[2]*Math.Pow((float)tau,4/3f) + ni[3]*Math.Pow((float)tau,3) + ni[4]*Math.Pow((float)tau,37/6f) + ni[5]*Math.Pow((float)tau,71/6f))) * rhoc;
		delta = rho/rhoc;
	}
	public void SaturatedLiquid () {
		double Tr = T/Tc;
		double tau = 1-Tr;
		double[] ni = new double[6] {1.99274064, 1.09965342, -0.510839303, -1.75493479, -45.5170352, -674694.45};
		// Gives rho/rhoc as 1 plus powers of tau. At T = Tc it also returns rhoc, so the vapour
		// and liquid branches meet at the critical density.
		rho = (1 + ni[0]*Math.Pow((float)tau,1/3f) + ni[1]*Math.Pow((float)tau,2/3f) + ni[2]*Math.Pow((float)tau,5/3f) + ni[3]*Math.Pow((float)tau,16/3f) + ni[4]*Math.Pow((float)tau,43/3f) + ni[5]*Math.Pow((float)tau,110/3f)) * rhoc;
		delta = rho/rhoc;
	}
}
