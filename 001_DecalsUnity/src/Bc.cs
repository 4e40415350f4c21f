/*
 * Holds the state of one bullet in flight and advances it by fixed time steps. Callers set the
 * launch and atmosphere fields, then call SoundSpeed and AirMass to derive the sound speed, the
 * initial velocity and the air density. After that they call Integral repeatedly. Each step adds
 * drag from the curve that Drag picks, gravity tilted by TargetAngle and, when Tvist is non-zero,
 * a spin term. It then advances velocity, position and T and refreshes V and the energy fields.
 * GS_funktion and RA4_funktion share the GG table, and each one refills it before reading.
 * Altimeter and bar_to_ait convert between altitude and pressure.
 */
using System;

internal class Bc {
    /// <summary>
    /// Set by AirMass from Bar, Psi and Temper. Integral scales drag by it, so AirMass must run
    /// before the first step.
    /// </summary>
    public double Air;
    public double TargetAngle;
    /// <summary>
    /// Set by SoundSpeed. Integral divides speed by it to get the ratio that the drag curves take.
    /// </summary>
    public double Sspeed;
    /// <summary>
    /// Integral treats T equal to exactly 0 as the first step of a flight, so callers reset T
    /// before each new run.
    /// </summary>
    public double T;
    public double Tvist;
    public double V;
    private double Vd_s;
    private double vdX;
    private double vdY;
    private double vdZ;
    /// <summary>
    /// Wind minus bullet velocity from the latest step. The next step reads it as the previous
    /// relative velocity for the spin term.
    /// </summary>
    private double vpX;
    private double vpY;
    private double vpZ;
    /// <summary>
    /// Wind velocity in the flight frame: X along the shot, Y up (gravity reduces vY), Z sideways.
    /// </summary>
    public double vvX;
    public double vvY;
    public double vvZ;
    public double vX;
    public double vY;
    public double vZ;
    /// <summary>
    /// Spin factor vX / Tvist, fixed on the first step and used for the rest of the flight.
    /// </summary>
    public double w;
    public double X;
    public double Y;
    public double Z;

    public double Psi = 55.0;

    public double Bar = 1013.2472;

    public double Be = 100.0;

    public double Bes = 10.0;

    public double Bk = 0.37;

    public double Bm = 9.0;

    public double BulletSpeed = 800.0;

    public double BulletUgol = 1.0;

    public string Drag = "G1";

    public double Dt = 0.001;

    /// <summary>
    /// Speed and drag rows for the table curves. InitGs fills 81 rows and InitRa4 fills 87, so the
    /// contents depend on which of them ran last.
    /// </summary>
    private Grag[] GG = new Grag[100];

    public double K = 0.005;

    public double Kal = 7.62;

    public double Temper = 15.0;

    /// <summary>
    /// Fills GG with the GS rows up front; each curve lookup refills it anyway.
    /// </summary>
    public Bc() {
        InitGs();
    }


    /// <summary>
    /// Combines a dry part and a water-vapour part into Air, with Psi taken as a percentage. Since
    /// 2048.625 = 7.5 × 273.15 and 35.85 = 273.15 − 237.3, the exponent in press equals 7.5·Tc/(Tc
    /// + 237.3) for the Celsius temperature Tc. evap is the Psi share of press, and solp is the
    /// rest of bar. The two parts are divided by 287.058 and 461.495 times the kelvin temperature.
    /// Example: Bar 1000.05, Temper 15 and Psi 55 give press 1.705, evap 0.938, solp 99.07 and Air
    /// ≈ 1.205.
    /// </summary>
    public void AirMass() {
        double bar = Bar / 10.0;
        double psi = Psi / 100.0;
        double temp = Temper + 273.15;

        double press = 6.1078 * Math.Pow(10.0, ((7.5 * temp - 2048.625) / (temp - 35.85))) / 10.0;
        double evap = psi * press;
        double solp = bar - evap;

        double Rd = 461.495;
        double Rs = 287.058;
        double ver = solp / (Rs * temp) + evap / (Rd * temp);

        Air = ver * 1000.0;
    }

    /// <summary>
    /// Sets Bar to a pressure that falls exponentially with altitude from barNull; a barNull of
    /// exactly 0 selects 1013.2472. The current Temper is used. Example: altitude 100 at Temper 15
    /// gives an exponent of 28.401072 / 2395.77 = 0.01185 and Bar ≈ 1001.3.
    /// </summary>
    public void Altimeter(double altitude, double barNull) {
        if (barNull.Equals(0.0)) {
            barNull = 1013.2472;
        }
        double exponent = 0.28401072 * altitude / (8.3143 * (Temper + 273.15));
        Bar = barNull / Math.Exp(exponent);
    }

    /// <summary>
    /// Inverts Altimeter for a given pressure and temperature and returns the altitude without
    /// changing any field. 0.02896 × 9.807 ≈ 0.28401, the same factor that Altimeter uses. Example:
    /// bar_to_ait(1001.3, 15) ≈ 100.
    /// </summary>
    public double bar_to_ait(double bl, double temp) {
        return Math.Log(1013.2472 / bl) * (8.3143 * (temp + 273.15)) / 0.02896 / 9.807;
    }

    /// <summary>
    /// V comes from the ground velocity, not the air-relative one. Be comes from Bm and V, and Bes
    /// is Be over the area of a circle of diameter Kal/10. Example: Bm 9.7 and V 800 give Be = 9.7
    /// / 2000 × 640000 = 3104, and with Kal 7.62, Bes ≈ 3104 / 0.456 ≈ 6806.
    /// </summary>
    public void Energy() {
        V = Math.Sqrt(vX * vX + vY * vY + vZ * vZ);
        Be = Bm / 2000.0 * V * V;
        Bes = Be / (Math.PI * (Kal / 20.0) * (Kal / 20.0));
    }

    /// <summary>
    /// Takes the speed as a ratio to Sspeed and evaluates one power law of speed × 1120.4068. The
    /// bands are disjoint and run from below 0.74973 up to 3.57013, and the chosen value is scaled
    /// by 304.8.
    /// </summary>
    private double G1_funktion(double speed) {
        double result = 0.0;

        if (speed < 0.74973) {
            result = 74.422 / Math.Pow(10.0, 8.0) * Math.Pow(speed * 1120.4068, 1.6);
        }

        if (speed >= 0.74973 && speed < 0.92823) {
            result = 59.939 / Math.Pow(10.0, 12.0) * Math.Pow(speed * 1120.4068, 3.0);
        }

        if (speed >= 0.92823 && speed < 1.06211) {
            result = 23.385 / Math.Pow(10.0, 22.0) * Math.Pow(speed * 1120.4068, 6.45);
        }

        if (speed >= 1.06211 && speed < 1.3031) {
            result = 95.408 / Math.Pow(10.0, 12.0) * Math.Pow(speed * 1120.4068, 3.0);
        }

        if (speed >= 1.3031 && speed < 1.78507) {
            result = 59.814 / Math.Pow(10.0, 8.0) * Math.Pow(speed * 1120.4068, 1.8);
        }

        if (speed >= 1.78507 && speed < 2.32059) {
            result = 58.495 / Math.Pow(10.0, 7.0) * Math.Pow(speed * 1120.4068, 1.5);
        }

        if (speed >= 2.32059 && speed < 3.57013) {
            result = 15.366 / Math.Pow(10.0, 7.0) * Math.Pow(speed * 1120.4068, 1.67);
        }

        return result * 304.8;
    }

    /// <summary>
    /// The thresholds are checked in rising order, and each later match overwrites A and B, so the
    /// highest threshold below C wins. Example: C = 1000 passes 540, 670 and 960 but not 1110,
    /// giving A = 3.02865e-17 and B = 5.99074. A C at or below 540 keeps the first pair.
    /// </summary>
    private double G7_funktion(double speed) {
        double A = 1.34504843776525E-05;
        double B = 2.08702306738884;
        double C = speed * 1120.4068;

        if (C > 540.0) {
            A = 1.31766281225189E-05;
            B = 2.08774690257991;
        }

        if (C > 670.0) {
            A = 7.52285155782535E-06;
            B = 2.1738019851075;
        }

        if (C > 960.0) {
            A = 3.02865108244904E-17;
            B = 5.99074203776707;
        }

        if (C > 1110.0) {
            A = 5.71086414289273E-12;
            B = 4.3212826264889;
        }

        if (C > 1260.0) {
            A = 0.000797592111627665;
            B = 1.67688974440324;
        }

        if (C > 1470.0) {
            A = 0.00233355948302505;
            B = 1.52693913274526;
        }

        if (C > 3000.0) {
            A = 0.0171422231434847;
            B = 1.27907168025204;
        }

        if (C > 4200.0) {
            A = 1.29081656775919E-09;
            B = 3.24121295355962;
        }

        return A * Math.Pow(C, B) * 0.3048;
    }

    /// <summary>
    /// Reloads GG because RA4_funktion writes different rows into the same array. It then scans
    /// from row 1, capped at row 80, for the first row whose speed is not below the ratio, and
    /// interpolates drag linearly from the row before. Example: ratio 0.12 stops at row 3, and
    /// between 0.1 → 0.4717 and 0.15 → 0.4745 the fraction is 0.4, which gives 0.47282. Ratios
    /// above 4.0 extrapolate along the last segment. The drag is then scaled by (ratio × 341.5)², B
    /// and A.
    /// </summary>
    private double GS_funktion(double speed) {
        InitGs();
        int row = 1;
        double A = 0.0005648;
        double B = 1.2090211742994856;

        while (row < 80 && GG[row].speed < speed) {
            row++;
        }

        return (GG[row - 1].drag + (GG[row].drag - GG[row - 1].drag) * ((speed - GG[row - 1].speed) / (GG[row].speed - GG[row - 1].speed))) * (speed * 341.5 * speed * 341.5) * B * A;
    }

    /// <summary>
    /// Rows 0 to 80 run from ratio 0 to 4.0 in steps of 0.05.
    /// </summary>
    private void InitGs() {
        GG[0].speed = 0.0;
        GG[0].drag = 0.4662;

        GG[1].speed = 0.05;
        GG[1].drag = 0.4689;

        GG[2].speed = 0.1;
        GG[2].drag = 0.4717;

        GG[3].speed = 0.15;
        GG[3].drag = 0.4745;

        GG[4].speed = 0.2;
        GG[4].drag = 0.4772;

        GG[5].speed = 0.25;
        GG[5].drag = 0.48;

        GG[6].speed = 0.3;
        GG[6].drag = 0.4827;

        GG[7].speed = 0.35;
        GG[7].drag = 0.4852;

        GG[8].speed = 0.4;
        GG[8].drag = 0.4882;

        GG[9].speed = 0.45;
        GG[9].drag = 0.492;

        GG[10].speed = 0.5;
        GG[10].drag = 0.497;

        GG[11].speed = 0.55;
        GG[11].drag = 0.508;

        GG[12].speed = 0.6;
        GG[12].drag = 0.526;

        GG[13].speed = 0.65;
        GG[13].drag = 0.559;

        GG[14].speed = 0.7;
        GG[14].drag = 0.592;

        GG[15].speed = 0.75;
        GG[15].drag = 0.6258;

        GG[16].speed = 0.8;
        GG[16].drag = 0.661;

        GG[17].speed = 0.85;
        GG[17].drag = 0.6985;

        GG[18].speed = 0.9;
        GG[18].drag = 0.737;

        GG[19].speed = 0.95;
        GG[19].drag = 0.7757;

        GG[20].speed = 1.0;
        GG[20].drag = 0.814;

        GG[21].speed = 1.05;
        GG[21].drag = 0.8512;

        GG[22].speed = 1.1;
        GG[22].drag = 0.887;

        GG[23].speed = 1.15;
        GG[23].drag = 0.921;

        GG[24].speed = 1.2;
        GG[24].drag = 0.951;

        GG[25].speed = 1.25;
        GG[25].drag = 0.974;

        GG[26].speed = 1.3;
        GG[26].drag = 0.991;

        GG[27].speed = 1.35;
        GG[27].drag = 0.999;

        GG[28].speed = 1.4;
        GG[28].drag = 1.003;

        GG[29].speed = 1.45;
        GG[29].drag = 1.006;

        GG[30].speed = 1.5;
        GG[30].drag = 1.008;

        GG[31].speed = 1.55;
        GG[31].drag = 1.009;

        GG[32].speed = 1.6;
        GG[32].drag = 1.009;

        GG[33].speed = 1.65;
        GG[33].drag = 1.009;

        GG[34].speed = 1.7;
        GG[34].drag = 1.009;

        GG[35].speed = 1.75;
        GG[35].drag = 1.008;

        GG[36].speed = 1.8;
        GG[36].drag = 1.007;

        GG[37].speed = 1.85;
        GG[37].drag = 1.006;

        GG[38].speed = 1.9;
        GG[38].drag = 1.004;

        GG[39].speed = 1.95;
        GG[39].drag = 1.0025;

        GG[40].speed = 2.0;
        GG[40].drag = 1.001;

        GG[41].speed = 2.05;
        GG[41].drag = 0.999;

        GG[42].speed = 2.1;
        GG[42].drag = 0.997;

        GG[43].speed = 2.15;
        GG[43].drag = 0.9956;

        GG[44].speed = 2.2;
        GG[44].drag = 0.994;

        GG[45].speed = 2.25;
        GG[45].drag = 0.9916;

        GG[46].speed = 2.3;
        GG[46].drag = 0.989;

        GG[47].speed = 2.35;
        GG[47].drag = 0.9869;

        GG[48].speed = 2.4;
        GG[48].drag = 0.985;

        GG[49].speed = 2.45;
        GG[49].drag = 0.983;

        GG[50].speed = 2.5;
        GG[50].drag = 0.981;

        GG[51].speed = 2.55;
        GG[51].drag = 0.979;

        GG[52].speed = 2.6;
        GG[52].drag = 0.977;

        GG[53].speed = 2.65;
        GG[53].drag = 0.975;

        GG[54].speed = 2.7;
        GG[54].drag = 0.973;

        GG[55].speed = 2.75;
        GG[55].drag = 0.971;

        GG[56].speed = 2.8;
        GG[56].drag = 0.969;

        GG[57].speed = 2.85;
        GG[57].drag = 0.967;

        GG[58].speed = 2.9;
        GG[58].drag = 0.965;

        GG[59].speed = 2.95;
        GG[59].drag = 0.963;

        GG[60].speed = 3.0;
        GG[60].drag = 0.961;

        GG[61].speed = 3.05;
        GG[61].drag = 0.9589;

        GG[62].speed = 3.1;
        GG[62].drag = 0.957;

        GG[63].speed = 3.15;
        GG[63].drag = 0.9555;

        GG[64].speed = 3.2;
        GG[64].drag = 0.954;

        GG[65].speed = 3.25;
        GG[65].drag = 0.952;

        GG[66].speed = 3.3;
        GG[66].drag = 0.95;

        GG[67].speed = 3.35;
        GG[67].drag = 0.9485;

        GG[68].speed = 3.4;
        GG[68].drag = 0.947;

        GG[69].speed = 3.45;
        GG[69].drag = 0.945;

        GG[70].speed = 3.5;
        GG[70].drag = 0.943;

        GG[71].speed = 3.55;
        GG[71].drag = 0.9414;

        GG[72].speed = 3.6;
        GG[72].drag = 0.94;

        GG[73].speed = 3.65;
        GG[73].drag = 0.9385;

        GG[74].speed = 3.7;
        GG[74].drag = 0.937;

        GG[75].speed = 3.75;
        GG[75].drag = 0.9355;

        GG[76].speed = 3.8;
        GG[76].drag = 0.934;

        GG[77].speed = 3.85;
        GG[77].drag = 0.9325;

        GG[78].speed = 3.9;
        GG[78].drag = 0.931;

        GG[79].speed = 3.95;
        GG[79].drag = 0.9295;

        GG[80].speed = 4.0;
        GG[80].drag = 0.928;
    }

    /// <summary>
    /// Rows 0 to 86 run from ratio 0 to 4.0 with spacing between 0.025 and 0.1, so rows 81 to 86
    /// lie beyond what InitGs writes.
    /// </summary>
    private void InitRa4() {
        GG[0].speed = 0.0;
        GG[0].drag = 0.2283;
        
        GG[1].speed = 0.05;
        GG[1].drag = 0.2283;
        
        GG[2].speed = 0.1;
        GG[2].drag = 0.2282;

        GG[3].speed = 0.15;
        GG[3].drag = 0.2281;
        
        GG[4].speed = 0.2;
        GG[4].drag = 0.2281;
        
        GG[5].speed = 0.25;
        GG[5].drag = 0.2281;
        
        GG[6].speed = 0.3;
        GG[6].drag = 0.2281;
        
        GG[7].speed = 0.35;
        GG[7].drag = 0.2281;
        
        GG[8].speed = 0.4;
        GG[8].drag = 0.2281;

        GG[9].speed = 0.45;
        GG[9].drag = 0.2281;

        GG[10].speed = 0.5;
        GG[10].drag = 0.2281;
        
        GG[11].speed = 0.55;
        GG[11].drag = 0.2281;
        
        GG[12].speed = 0.6;
        GG[12].drag = 0.2281;
        
        GG[13].speed = 0.65;
        GG[13].drag = 0.2281;
        
        GG[14].speed = 0.7;
        GG[14].drag = 0.2288;
        
        GG[15].speed = 0.725;
        GG[15].drag = 0.2296;
        
        GG[16].speed = 0.75;
        GG[16].drag = 0.2307;

        GG[17].speed = 0.775;
        GG[17].drag = 0.232;

        GG[18].speed = 0.8;
        GG[18].drag = 0.2334;

        GG[19].speed = 0.825;
        GG[19].drag = 0.2359;
        
        GG[20].speed = 0.85;
        GG[20].drag = 0.2389;

        GG[21].speed = 0.875;
        GG[21].drag = 0.248;
        
        GG[22].speed = 0.9;
        GG[22].drag = 0.2604;
        
        GG[23].speed = 0.925;
        GG[23].drag = 0.2819;
        
        GG[24].speed = 0.95;
        GG[24].drag = 0.3111;
        
        GG[25].speed = 0.975;
        GG[25].drag = 0.3496;
        
        GG[26].speed = 1.0;
        GG[26].drag = 0.3975;

        GG[27].speed = 1.025;
        GG[27].drag = 0.453;

        GG[28].speed = 1.05;
        GG[28].drag = 0.501;

        GG[29].speed = 1.075;
        GG[29].drag = 0.5476;
        
        GG[30].speed = 1.1;
        GG[30].drag = 0.5719;
        
        GG[31].speed = 1.125;
        GG[31].drag = 0.5895;
        
        GG[32].speed = 1.15;
        GG[32].drag = 0.5943;
        
        GG[33].speed = 1.175;
        GG[33].drag = 0.5933;
        
        GG[34].speed = 1.2;
        GG[34].drag = 0.5881;

        GG[35].speed = 1.225;
        GG[35].drag = 0.581;

        GG[36].speed = 1.25;
        GG[36].drag = 0.5736;

        GG[37].speed = 1.275;
        GG[37].drag = 0.569;
        
        GG[38].speed = 1.3;
        GG[38].drag = 0.5651;
        
        GG[39].speed = 1.325;
        GG[39].drag = 0.5629;
        
        GG[40].speed = 1.35;
        GG[40].drag = 0.5609;
        
        GG[41].speed = 1.375;
        GG[41].drag = 0.5591;
        
        GG[42].speed = 1.4;
        GG[42].drag = 0.5575;

        GG[43].speed = 1.425;
        GG[43].drag = 0.5558;

        GG[44].speed = 1.45;
        GG[44].drag = 0.5543;
        
        GG[45].speed = 1.475;
        GG[45].drag = 0.5527;
        
        GG[46].speed = 1.5;
        GG[46].drag = 0.5513;
        
        GG[47].speed = 1.525;
        GG[47].drag = 0.5499;
        
        GG[48].speed = 1.55;
        GG[48].drag = 0.5485;
        
        GG[49].speed = 1.575;
        GG[49].drag = 0.5472;
        
        GG[50].speed = 1.6;
        GG[50].drag = 0.546;

        GG[51].speed = 1.625;
        GG[51].drag = 0.5449;
        
        GG[52].speed = 1.65;
        GG[52].drag = 0.5438;
        
        GG[53].speed = 1.675;
        GG[53].drag = 0.5428;
        
        GG[54].speed = 1.7;
        GG[54].drag = 0.5419;
        
        GG[55].speed = 1.725;
        GG[55].drag = 0.541;
        
        GG[56].speed = 1.75;
        GG[56].drag = 0.5401;

        GG[57].speed = 1.775;
        GG[57].drag = 0.5393;

        GG[58].speed = 1.8;
        GG[58].drag = 0.5385;

        GG[59].speed = 1.825;
        GG[59].drag = 0.5377;
        
        GG[60].speed = 1.85;
        GG[60].drag = 0.5369;
        
        GG[61].speed = 1.875;
        GG[61].drag = 0.5361;
        
        GG[62].speed = 1.9;
        GG[62].drag = 0.5354;
        
        GG[63].speed = 1.925;
        GG[63].drag = 0.5346;
        
        GG[64].speed = 1.95;
        GG[64].drag = 0.5338;

        GG[65].speed = 2.0;
        GG[65].drag = 0.5323;
        
        GG[66].speed = 2.1;
        GG[66].drag = 0.5294;
        
        GG[67].speed = 2.2;
        GG[67].drag = 0.5267;
        
        GG[68].speed = 2.3;
        GG[68].drag = 0.524;
        
        GG[69].speed = 2.4;
        GG[69].drag = 0.5216;
        
        GG[70].speed = 2.5;
        GG[70].drag = 0.5193;

        GG[71].speed = 2.6;
        GG[71].drag = 0.517;
        
        GG[72].speed = 2.65;
        GG[72].drag = 0.516;
        
        GG[73].speed = 2.7;
        GG[73].drag = 0.5149;
        
        GG[74].speed = 2.8;
        GG[74].drag = 0.5129;
        
        GG[75].speed = 2.9;
        GG[75].drag = 0.5109;
        
        GG[76].speed = 3.0;
        GG[76].drag = 0.5091;
        
        GG[77].speed = 3.1;
        GG[77].drag = 0.5074;
        
        GG[78].speed = 3.2;
        GG[78].drag = 0.5058;
        
        GG[79].speed = 3.3;
        GG[79].drag = 0.5043;
        
        GG[80].speed = 3.4;
        GG[80].drag = 0.5029;

        GG[81].speed = 3.5;
        GG[81].drag = 0.5017;
        
        GG[82].speed = 3.6;
        GG[82].drag = 0.5006;
        
        GG[83].speed = 3.7;
        GG[83].drag = 0.4995;
        
        GG[84].speed = 3.8;
        GG[84].drag = 0.4986;
        
        GG[85].speed = 3.9;
        GG[85].drag = 0.4977;
        
        GG[86].speed = 4.0;
        GG[86].drag = 0.4969;
    }

    public void Integral() {
        // On the first step, w is fixed from the launch forward speed. When Tvist is 0, the Tvist
        // check below keeps w out of the update.
        if (T.Equals(0.0)) {
            w = vX / Tvist;
        }
        double oldX = vpX;
        double oldY = vpY;
        double oldZ = vpZ;
        // On the first step, the previous relative velocity is taken as the negated bullet
        // velocity. With no wind it equals the new vp, their cross product is zero, and that step
        // adds no spin term.
        if (T.Equals(0.0)) {
            oldX = 0.0 - vX;
            oldY = 0.0 - vY;
            oldZ = 0.0 - vZ;
        }
        // The air's velocity relative to the bullet, which drag follows. A head wind (vvX < 0)
        // raises the relative speed and so the drag, and a tail wind lowers it.
        vpX = vvX - vX;
        vpY = vvY - vY;
        vpZ = vvZ - vZ;
        double Kn = Air * Math.Pow(Sspeed, 2.0);
        // V here is the air-relative speed used for drag. Energy at the end of the step overwrites
        // it with the ground speed.
        V = Math.Sqrt(vpX * vpX + vpY * vpY + vpZ * vpZ);
        // Drag acceleration grows with Air and with the curve value at V/Sspeed, and falls as Bk
        // grows. Its components follow vp, pointing against the bullet's motion through the air.
        double force = Kn / 142859.6748596518 * R_funktion(V / Sspeed) / Bk;
        double V_X = force * (vpX / V);
        double V_Y = force * (vpY / V);
        double V_Z = force * (vpZ / V);
        // Gravity is tilted by the target angle. With TargetAngle 30 it adds 9.81 × sin(−30°) =
        // −4.905 along X and −8.496 along Y; with 0 it adds −9.81 to Y only.
        double shootAngle = TargetAngle * -1.0;
        V_X += 9.81 * Math.Sin(shootAngle * (float)Math.PI / 180.0);
        V_Y -= 9.81 * Math.Cos(shootAngle * (float)Math.PI / 180.0);
        // vp × old is perpendicular to both successive relative velocities. Dividing by the
        // product of their lengths and multiplying by K·w gives a size of K·w·sin of the angle
        // they turned through in one step. The term is added to the velocity directly, without Dt.
        if (!Tvist.Equals(0.0)) {
            vdX = vpY * oldZ - vpZ * oldY;
            vdY = vpZ * oldX - vpX * oldZ;
            vdZ = vpX * oldY - vpY * oldX;
            Vd_s = K * w / (Math.Sqrt(vpX * vpX + vpY * vpY + vpZ * vpZ) * Math.Sqrt(oldX * oldX + oldY * oldY + oldZ * oldZ));
            vdX *= Vd_s;
            vdY *= Vd_s;
            vdZ *= Vd_s;
            vX += vdX;
            vY += vdY;
            vZ += vdZ;
        }
        // Velocity is updated first, and the new velocity then moves the position. Example: with
        // Dt 0.001 and vX 800, X moves about 0.8 per step.
        vX += V_X * Dt;
        vY += V_Y * Dt;
        vZ += V_Z * Dt;
        X += vX * Dt;
        Y += vY * Dt;
        Z += vZ * Dt;
        T += Dt;
        Energy();
    }
    /// <summary>
    /// Matches Drag exactly and case-sensitively. "RA" and "RA4" share one curve, and any other
    /// string gives 0, so the bullet then flies without drag.
    /// </summary>
    public double R_funktion(double speed) {
        if (Drag == "G1") {
            return G1_funktion(speed);
        }
        if (Drag == "G7") {
            return G7_funktion(speed);
        }
        if (Drag == "GS") {
            return GS_funktion(speed);
        }
        if (Drag == "RA") {
            return RA4_funktion(speed);
        }
        if (Drag == "RA4") {
            return RA4_funktion(speed);
        }
        return 0.0;
    }
    /// <summary>
    /// Uses the same lookup as GS_funktion, over the RA4 rows and scanning up to row 86, with a
    /// slightly different B. Reloading GG keeps it on these rows even after GS_funktion has run.
    /// Example: ratio 1.0 stops at row 26 with a fraction of 1, giving drag 0.3975 before scaling.
    /// </summary>
    private double RA4_funktion(double speed) {
        InitRa4();
        int row = 1;
        double A = 0.0005648;
        double B = 1.209019861942227;
        while (row < 86 && GG[row].speed < speed) {
            row++;
        }

        return (GG[row - 1].drag + (GG[row].drag - GG[row - 1].drag) * ((speed - GG[row - 1].speed) / (GG[row].speed - GG[row - 1].speed))) * (speed * 341.5 * speed * 341.5) * B * A;
    }

    /// <summary>
    /// Sspeed is about 341.5 at Temper 15, since 20.11784 × √288.15 ≈ 341.5. This also resets vX
    /// and vY from BulletSpeed and the launch angle in degrees, so it must follow setting those and
    /// precede the first Integral; vZ is left alone. Example: BulletSpeed 800 at 0.1° gives vX ≈
    /// 799.999 and vY ≈ 1.396.
    /// </summary>
    public void SoundSpeed() {
        Sspeed = 20.11784 * Math.Sqrt(Temper + 273.15);
        vX = BulletSpeed * Math.Cos(BulletUgol * Math.PI / 180.0);
        vY = BulletSpeed * Math.Sin(BulletUgol * Math.PI / 180.0);
    }
}
