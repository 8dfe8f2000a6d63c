using System;

namespace ZennoNor.Gallalix.Scripting
{
    /// <summary>
    /// Sunrise and sunset calculations. Angles are in degrees unless noted, and times are minutes
    /// after UTC midnight. t is Julian centuries from JD 2451545.0.
    /// </summary>
    public static class NAA
    {
        /// <summary>
        /// Gets the next sunrise time.
        /// </summary>
        /// <param name="lat"> the latitude </param>
        /// <param name="lon"> the longituded </param>
        /// <param name="minutesOffset"> minutes offset from sunrise, could be negative </param>
        /// <returns> the date time of the next sunrise </returns>
        public static DateTime GetNextSunriseTime(decimal lat, decimal lon, int minutesOffset)
        {
            DateTime now = DateTime.Now;     //current local machine time

            // calculate today's sunrise time
            DateTime nextSunrise;
            // Worked example: sunrise 06:30, offset -15 and now 06:20. The offset time 06:15 has
            // already passed, so tomorrow's sunrise minus 15 minutes is returned.
            DateTime sunrise = GetSunriseTime(lat, lon, now);

            // offset
            nextSunrise = sunrise.AddMinutes(minutesOffset);

            // if the sun has already risen, get tomorrow's sunrise 
            if (nextSunrise < now)
                nextSunrise = GetSunriseTime(lat, lon, now.AddDays(1)).AddMinutes(minutesOffset);

            return nextSunrise;
        }

        /// <summary>
        /// Gets the next sunset time.
        /// </summary>
        /// <param name="minutesOffset"> minutes offset from sunset, could be negative </param>
        /// <returns> the date time of the next sunset </returns>
        public static DateTime GetNextSunsetTime(decimal lat, decimal lon, int minutesOffset)
        {
            DateTime now = DateTime.Now;     //current local machine time

            // calculate today's sunset time
            DateTime nextSunset;
            DateTime sunset = GetSunsetTime(lat, lon, now);

            // offset
            nextSunset = sunset.AddMinutes(minutesOffset);

            // if the sun has already set, get tomorrow's sunset + the offset
            if (nextSunset < now)
                nextSunset = GetSunsetTime(lat, lon, now.AddDays(1)).AddMinutes(minutesOffset);

            return nextSunset;
        }

        public static DateTime GetSunriseTime(decimal lat, decimal lon, DateTime localDt)
        {
            // Only the date matters, so the time is truncated to local midnight.
            localDt = localDt - localDt.TimeOfDay;      // midnight, 00:00:00

            // The Julian day and the base midnight below both come from the local date, taken as
            // a UTC date.
            DateTime utcDt = new DateTime(localDt.Year, localDt.Month, localDt.Day, 0, 0, 0, DateTimeKind.Utc);
            double jd = calcJD(utcDt.Year, utcDt.Month, utcDt.Day);
            // The calc routines take longitude as positive to the west, so the sign is flipped
            // here.
            double minutes = calcSunriseUTC(jd, (double)lat, -1 * (double)lon);       
            // minutes can fall below 0 or above 1440, and AddMinutes carries it across days. For
            // example, 1500 gives 01:00 on the next UTC day.
            DateTime dtSunrise = (utcDt - utcDt.TimeOfDay).AddMinutes(minutes);     // just in UTC time
            DateTime dtSunriseLocal = dtSunrise.ToLocalTime();         //calculated for local date. 
            return dtSunriseLocal;
        }

        public static DateTime GetSunsetTime(decimal lat, decimal lon, DateTime localDt)
        {
            localDt = localDt - localDt.TimeOfDay;      // midnight, 00:00:00

            DateTime utcDt = new DateTime(localDt.Year, localDt.Month, localDt.Day, 0, 0, 0, DateTimeKind.Utc);
            double jd = calcJD(utcDt.Year, utcDt.Month, utcDt.Day);
            double minutes = calcSunsetUTC(jd, (double)lat, -1 * (double)lon);       
            DateTime dtSunset = (utcDt - utcDt.TimeOfDay).AddMinutes(minutes);     // just in UTC time

            DateTime dtSunsetLocal = dtSunset.ToLocalTime();         //calculated for local date. 

            return dtSunsetLocal;
        }

        public static double radToDeg(double angleRad)
        {
            return (180.0 * angleRad / Math.PI);
        }

        public static double degToRad(double angleDeg)
        {
            return (Math.PI * angleDeg / 180.0);
        }

        public static double calcJD(int year, int month, int day)
        {
            // January and February count as months 13 and 14 of the previous year. B is the
            // Gregorian calendar correction.
            if (month <= 2) 
            {
                year -= 1;
                month += 12;
            }
            double A = Math.Floor(year / 100.0);
            double B = 2 - A + Math.Floor((double)(A / 4));

            // The result is the Julian day at 0h UT, which ends in .5. For example, 2000-01-01
            // gives 2451544.5.
            double JD = (Math.Floor(365.25 * (year + 4716)) + Math.Floor(30.6001 * (month + 1)) + day + B) - 1524.5;
            return JD;
        }

        public static double calcTimeJulianCent(double jd)
        {
            // Julian centuries from JD 2451545.0. For example, JD 2451545.0 gives 0 and JD
            // 2488070.0 gives 1.
            double T = (jd - 2451545.0) / 36525.0;
            return T;
        }

        public static double calcJDFromJulianCent(double t)
        {
            double JD = t * 36525.0 + 2451545.0;
            return JD;
        }

        public static double calcGeomMeanLongSun(double t)
        {
            double L0 = (280.46646 + t * (36000.76983 + 0.0003032 * t));
            // The longitude is kept within 0 to 360. The anomaly below is not wrapped, because it
            // is only used inside sin and cos.
            while (L0 > 360.0)
                L0 -= 360.0;
            while (L0 < 0.0)
                L0 += 360.0;
            return L0;		// in degrees
        }

        public static double calcGeomMeanAnomalySun(double t)
        {
            double M = 357.52911 + t * (35999.05029 - 0.0001537 * t);
            return M; 	// in degrees
        }

        public static double calcEccentricityEarthOrbit(double t)
        {
            double e = 0.016708634 - t * (0.000042037 + 0.0000001267 * t);
            return e;		// unitless
        }

        public static double calcSunEqOfCenter(double t)
        {
            double m = calcGeomMeanAnomalySun(t);

            double mrad = degToRad(m);
            double sinm = Math.Sin(mrad);
            double sin2m = Math.Sin(mrad + mrad);
            double sin3m = Math.Sin(mrad + mrad + mrad);

            double C = sinm * (1.914602 - t * (0.004817 + 0.000014 * t)) + sin2m * (0.019993 - 0.000101 * t) + sin3m * 0.000289;
            return C;		// in degrees
        }

        public static double calcSunTrueLong(double t)
        {
            double l0 = calcGeomMeanLongSun(t);
            double c = calcSunEqOfCenter(t);

            double O = l0 + c;
            return O;		// in degrees
        }

        public static double calcSunTrueAnomaly(double t)
        {
            double m = calcGeomMeanAnomalySun(t);
            double c = calcSunEqOfCenter(t);

            double v = m + c;
            return v;		// in degrees
        }

        public static double calcSunRadVector(double t)
        {
            double v = calcSunTrueAnomaly(t);
            double e = calcEccentricityEarthOrbit(t);

            double R = (1.000001018 * (1 - e * e)) / (1 + e * Math.Cos(degToRad(v)));
            return R;		// in AUs
        }

        public static double calcSunApparentLong(double t)
        {
            double o = calcSunTrueLong(t);

            double omega = 125.04 - 1934.136 * t;
            double lambda = o - 0.00569 - 0.00478 * Math.Sin(degToRad(omega));
            return lambda;		// in degrees
        }

        public static double calcMeanObliquityOfEcliptic(double t)
        {
            double seconds = 21.448 - t * (46.8150 + t * (0.00059 - t * (0.001813)));
            // The seconds value is converted to degrees. At t = 0 this is 23° 26' 21.448", about
            // 23.4393°.
            double e0 = 23.0 + (26.0 + (seconds / 60.0)) / 60.0;
            return e0;		// in degrees
        }

        public static double calcObliquityCorrection(double t)
        {
            double e0 = calcMeanObliquityOfEcliptic(t);

            double omega = 125.04 - 1934.136 * t;
            double e = e0 + 0.00256 * Math.Cos(degToRad(omega));
            return e;		// in degrees
        }

        public static double calcSunRtAscension(double t)
        {
            double e = calcObliquityCorrection(t);
            double lambda = calcSunApparentLong(t);

            double tananum = (Math.Cos(degToRad(e)) * Math.Sin(degToRad(lambda)));
            double tanadenom = (Math.Cos(degToRad(lambda)));
            // Atan2 keeps the quadrant of lambda, so the result lies between -180 and 180.
            double alpha = radToDeg(Math.Atan2(tananum, tanadenom));
            return alpha;		// in degrees
        }

        public static double calcSunDeclination(double t)
        {
            double e = calcObliquityCorrection(t);
            double lambda = calcSunApparentLong(t);

            double sint = Math.Sin(degToRad(e)) * Math.Sin(degToRad(lambda));
            double theta = radToDeg(Math.Asin(sint));
            return theta;		// in degrees
        }

        public static double calcEquationOfTime(double t)
        {
            double epsilon = calcObliquityCorrection(t);
            double l0 = calcGeomMeanLongSun(t);
            double e = calcEccentricityEarthOrbit(t);
            double m = calcGeomMeanAnomalySun(t);

            double y = Math.Tan(degToRad(epsilon) / 2.0);
            y *= y;

            double sin2l0 = Math.Sin(2.0 * degToRad(l0));
            double sinm = Math.Sin(degToRad(m));
            double cos2l0 = Math.Cos(2.0 * degToRad(l0));
            double sin4l0 = Math.Sin(4.0 * degToRad(l0));
            double sin2m = Math.Sin(2.0 * degToRad(m));

            double Etime = y * sin2l0 - 2.0 * e * sinm + 4.0 * e * y * sinm * cos2l0
                            - 0.5 * y * y * sin4l0 - 1.25 * e * e * sin2m;

            // Etime is in radians. Converted to degrees and multiplied by 4, it gives minutes,
            // because the Earth turns one degree every four minutes.
            return radToDeg(Etime) * 4.0;	// in minutes of time
        }

        public static double calcHourAngleSunrise(double lat, double solarDec)
        {
            double latRad = degToRad(lat);
            double sdRad = degToRad(solarDec);

            // 90.833° is the zenith angle used for rise and set. When the sun stays above or below
            // the horizon all day, the Acos argument leaves [-1, 1]; it is held at the nearer end,
            // so midnight sun rises at solar midnight and sets a day later (HA 180°) and polar
            // night rises and sets at solar noon (HA 0).
            double HA = Math.Acos(Math.Max(-1.0, Math.Min(1.0, Math.Cos(degToRad(90.833)) / (Math.Cos(latRad) * Math.Cos(sdRad)) - Math.Tan(latRad) * Math.Tan(sdRad))));

            return HA;		// in radians (for sunset, use -HA)
        }

        public static double calcHourAngleSunset(double lat, double solarDec)
        {
            double latRad = degToRad(lat);
            double sdRad = degToRad(solarDec);

            double HA = Math.Acos(Math.Max(-1.0, Math.Min(1.0, Math.Cos(degToRad(90.833)) / (Math.Cos(latRad) * Math.Cos(sdRad)) - Math.Tan(latRad) * Math.Tan(sdRad))));

            // The negative angle makes delta = longitude + HA, which places sunset after solar
            // noon.
            return -HA;		// in radians (for sunset, use -HA)
        }

        public static double calcSunriseUTC(double JD, double latitude, double longitude)
        {
            double t = calcTimeJulianCent(JD);

            // Find the time of solar noon at the location, and use
            // that declination. This is better than start of the 
            // Julian day

            double noonmin = calcSolNoonUTC(t, longitude);
            // Minutes are divided by 1440 to turn them into a fraction of a day.
            double tnoon = calcTimeJulianCent(JD + noonmin / 1440.0);

            // First pass to approximate sunrise (using solar noon)

            double eqTime = calcEquationOfTime(tnoon);
            double solarDec = calcSunDeclination(tnoon);
            double hourAngle = calcHourAngleSunrise(latitude, solarDec);
            double delta = longitude - radToDeg(hourAngle);
            double timeDiff = 4.0 * delta;	// in minutes of time
            // 720 is noon in minutes, and each degree of delta is 4 minutes. For example,
            // longitude 0, HA 90° and eqTime 0 give delta -90, so timeUTC is 360, or 06:00 UTC.
            double timeUTC = 720.0 + timeDiff - eqTime;	// in minutes

            // second pass includes fractional jday in gamma calc

            double newt = calcTimeJulianCent(calcJDFromJulianCent(t) + timeUTC / 1440.0);
            eqTime = calcEquationOfTime(newt);
            solarDec = calcSunDeclination(newt);
            hourAngle = calcHourAngleSunrise(latitude, solarDec);
            delta = longitude - radToDeg(hourAngle);
            timeDiff = 4.0 * delta;
            timeUTC = 720.0 + timeDiff - eqTime; // in minutes

            return timeUTC;
        }

        public static double calcSolNoonUTC(double t, double longitude)
        {
            // First pass uses approximate solar noon to calculate eqtime
            double tnoon = calcTimeJulianCent(calcJDFromJulianCent(t) + longitude / 360.0);
            double eqTime = calcEquationOfTime(tnoon);
            double solNoonUTC = 720 + (longitude * 4) - eqTime; // min

            double newt = calcTimeJulianCent(calcJDFromJulianCent(t) - 0.5 + solNoonUTC / 1440.0);

            eqTime = calcEquationOfTime(newt);
            solNoonUTC = 720 + (longitude * 4) - eqTime; // min

            return solNoonUTC;
        }

        public static double calcSunsetUTC(double JD, double latitude, double longitude)
        {
            double t = calcTimeJulianCent(JD);

            // *** Find the time of solar noon at the location, and use
            //     that declination. This is better than start of the 
            //     Julian day

            double noonmin = calcSolNoonUTC(t, longitude);
            double tnoon = calcTimeJulianCent(JD + noonmin / 1440.0);

            // First pass to approximate sunset (using solar noon)

            double eqTime = calcEquationOfTime(tnoon);
            double solarDec = calcSunDeclination(tnoon);
            double hourAngle = calcHourAngleSunset(latitude, solarDec);
            double delta = longitude - radToDeg(hourAngle);
            double timeDiff = 4.0 * delta;
            double timeUTC = 720.0 + timeDiff - eqTime;

            // second pass includes fractional jday in gamma calc

            double newt = calcTimeJulianCent(calcJDFromJulianCent(t) + timeUTC / 1440.0);
            eqTime = calcEquationOfTime(newt);
            solarDec = calcSunDeclination(newt);
            hourAngle = calcHourAngleSunset(latitude, solarDec);
            delta = longitude - radToDeg(hourAngle);
            timeDiff = 4.0 * delta;
            timeUTC = 720.0 + timeDiff - eqTime; // in minutes

            return timeUTC;
        }
    }
}
