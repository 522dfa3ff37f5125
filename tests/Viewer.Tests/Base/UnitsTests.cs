/*
 * Checks the unit helpers: conversion factors between linear units, and the text formatting and
 * parsing of elevation grades, distances and angles.
 */
using System;
using Xunit;
using ZENLARIX;

namespace Viewer.Tests.Base
{
    public class UnitsTests
    {
        [Fact]
        public void LinearFactorsConvertFeetAndMeters()
        {
            Assert.Equal(0.3048, Units.GetFactor(Units.LinearUnit.Foot, Units.LinearUnit.Meter), 9);
            // One US survey foot is 1200/3937 m = 0.3048006096012192 m, so the factor from metres
            // to survey feet is the inverse of that.
            Assert.Equal(1 / 0.3048006096012192, Units.GetFactor(Units.LinearUnit.Meter, Units.LinearUnit.USSurveyFoot), 6);
            Assert.Equal(1000, Units.GetFactor(Units.LinearUnit.Kilometer, Units.LinearUnit.Meter), 9);
        }

        [Fact]
        public void UsSurveyFeetConvertToInchesAndMilesThroughMeters()
        {
            // 1 US survey foot = 0.3048006096 m, a little longer than 12 inches.
            Assert.Equal(Units.USFoot2Meters / 0.0254, Units.GetFactor(Units.LinearUnit.USSurveyFoot, Units.LinearUnit.Inch), 9);
            // The factor is multiplied by 1609.344, the metres in an international mile, to give
            // back the survey foot in metres, so the factor matches a conversion that goes through
            // metres.
            Assert.Equal(Units.USFoot2Meters, Units.GetFactor(Units.LinearUnit.USSurveyFoot, Units.LinearUnit.Mile) * 1609.344, 9);
        }

        [Fact]
        public void ElevationGradeShowsTheAngleAboveTheHorizon()
        {
            // A zenith of 80 degrees is 10 degrees above the horizon.
            var grade = new UnitGrade(Units.GradeFormat.Elevation, Units.AngularUnit.DegreeDecimal);
            // The elevation is 90° - 80° = 10°, shown with four decimals in decimal degrees.
            Assert.Equal("10.0000", grade.ToString(Units.DegToRad(80)));
        }

        [Fact]
        public void DistanceFormatsInTheChosenUnit()
        {
            var feet = new UnitDistance(Units.LinearUnit.Foot) { DecimalPlaces = UnitDistance.DefaultDecimalPlaces };
            // 3.048 m is exactly 10 international feet; with DefaultDecimalPlaces the text has
            // three decimals.
            Assert.Equal("10.000", feet.ToString(3.048));
            Assert.Equal("10.000" + Units.GetString(Units.LinearUnit.Foot), feet.ToStringWithAbbreviation(3.048));
        }

        [Fact]
        public void AnglesFormatAndParseBackInEachUnit()
        {
            double angle = Units.DegToRad(12.5);
            var dms = new UnitAngle(Units.AngularUnit.DegreeMinSec);
            string text = dms.ToString(angle);
            // 12.5° is 12° 30′ 0″, written with the typographic quote signs, and FromString reads
            // those signs back.
            Assert.Equal("12°30’00.00”", text);
            Assert.Equal(angle, UnitAngle.FromString(text), 9);

            Assert.Equal("100.0000", new UnitAngle(Units.AngularUnit.Gon).ToString(Math.PI / 2));
            Assert.Equal(Math.PI / 2, UnitAngle.FromString("100g"), 9);
            Assert.Equal(angle, UnitAngle.FromString("12.5°"), 9);
            // A number with no unit sign cannot be parsed and gives NaN rather than defaulting to
            // degrees.
            Assert.True(double.IsNaN(UnitAngle.FromString("12.5")));
        }
    }
}
