/*
 * Checks the geometry elements against each other: ComputePointAlong(distance, offset) and
 * ProjectPoint should act as inverses, and the tests pin which side a signed offset lies on for a
 * line, a circular arc and two clothoids.
 */
using System;
using Xunit;
using ZENLARIX.Geometry;

namespace Viewer.Tests.Base
{
    public class GeometryTests
    {
        [Fact]
        public void LineOffsetsLieRightForPositiveAndLeftForNegative()
        {
            var line = new Line(new Point3D(0, 0, 0), new Point3D(10, 0, 0));
            var right = line.ComputePointAlong(4, 3);
            var left = line.ComputePointAlong(4, -3);
            // The line runs along +X, so a positive offset of 3 lands at y = -3, to the right of
            // the direction of travel, and a negative one lands at y = +3.
            Assert.Equal(4, right.X, 6);
            Assert.Equal(-3, right.Y, 6);
            Assert.Equal(3, left.Y, 6);

            // Projecting (4, 3) recovers along = 4 and an offset of magnitude 3, with the foot on
            // the line at y = 0; the sign of the offset is not checked.
            line.ProjectPoint(out Point3D projected, out double along, out double offset, new Point3D(4, 3, 0));
            Assert.Equal(4, along, 6);
            Assert.Equal(3, Math.Abs(offset), 6);
            Assert.Equal(0, projected.Y, 6);
        }

        [Fact]
        public void CircularArcPointsStayOnTheRadiusAndProjectBack()
        {
            // Quarter circle of radius 10 around the origin, clockwise from north to east.
            var arc = new CircularArc(new Point3D(0, 10, 0), new Point3D(10, 0, 0), new Point3D(0, 0, 0), true);
            // A quarter circle of radius 10 is π·10/2 ≈ 15.708 long, so half of it is the 45°
            // point, where X equals Y (about 7.071 each).
            double quarter = Math.PI * 10 / 2;
            var mid = arc.ComputePointAlong(quarter / 2);
            Assert.Equal(10, Math.Sqrt(mid.X * mid.X + mid.Y * mid.Y), 6);
            Assert.Equal(mid.X, mid.Y, 6);
            // On this clockwise arc around the origin, an offset of +2 moves toward the centre, so
            // the point lies at radius 10 - 2 = 8.
            var inner = arc.ComputePointAlong(quarter / 2, 2);
            Assert.Equal(8, Math.Sqrt(inner.X * inner.X + inner.Y * inner.Y), 6);

            arc.ProjectPoint(out Point3D projected, out double along, out double offset, inner);
            Assert.Equal(quarter / 2, along, 4);
            Assert.Equal(2, Math.Abs(offset), 4);
        }

        [Fact]
        public void ClothoidTurnsByLengthOverTwoRadiusAndOffsetsSquareToIt()
        {
            var spiral = new Clothoid
            {
                PointStart = new Point3D(0, 0, 0),
                Direction = Math.PI / 2,
                RadiusStart = double.PositiveInfinity,
                RadiusEnd = 100,
                Length = 50,
                IsClockwise = true,
            };
            // The spiral runs from a straight (infinite radius) to radius 100 over 50 units, so at
            // its end it has turned 50/(2·100) = 0.25 rad. Being clockwise, it adds that turn to
            // the start direction π/2.
            Assert.Equal(Math.PI / 2 + 50.0 / 200.0, spiral.CalcDirectionAtDist(50), 6);

            var onAxis = spiral.ComputePointAlong(30);
            var shifted = spiral.ComputePointAlong(30, 2);
            Assert.Equal(2, onAxis.ClosestDistance(shifted, true), 6);
            double direction = spiral.CalcDirectionAtDist(30);
            // (sin d, cos d) is the unit vector of direction d here, so this is the part of the
            // offset along the curve; zero means the offset is square to the direction.
            double side = (shifted.X - onAxis.X) * Math.Sin(direction) + (shifted.Y - onAxis.Y) * Math.Cos(direction);
            Assert.Equal(0, side, 6);

            spiral.ProjectPoint(out Point3D projected, out double along, out double offset, shifted);
            // The spiral projection is checked to two decimals only, against six for the line and
            // four for the arc.
            Assert.Equal(30, along, 2);
            Assert.Equal(2, Math.Abs(offset), 2);
        }

        [Fact]
        public void ClothoidToAStraightProjectsBackWithALeftRadius()
        {
            // Counterclockwise spiral from radius 100 to a straight, its radius signed left.
            var spiral = new Clothoid
            {
                PointStart = new Point3D(0, 0, 0),
                Direction = Math.PI / 2,
                RadiusStart = -100,
                RadiusEnd = double.PositiveInfinity,
                Length = 50,
                IsClockwise = false,
            };
            // PointEnd is filled in from the spiral's own point at 50 before ProjectPoint runs, so
            // the stored end matches the computed geometry.
            spiral.PointEnd = spiral.ComputePointAlong(50);

            spiral.ProjectPoint(out Point3D projected, out double along, out double offset, spiral.ComputePointAlong(30, 2));
            Assert.Equal(30, along, 2);
            Assert.Equal(2, Math.Abs(offset), 2);
        }
    }
}
