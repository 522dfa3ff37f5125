/*
 * Holds one segment record (chainage, X/Y position, azimuth, radius, parameter and length) and
 * reads or writes it as a fixed binary record. The constructors chain, so radius and parameter are
 * zero unless a longer constructor supplies them. After construction only Length can be changed.
 * The binary layout is an Int32 counter followed by seven doubles, and FromStream and ToStream
 * must keep exactly the same order.
 */
using System;
using System.IO;
using ZENLARIX;

namespace Formats.Zenvitra
{
    public class HzSegment
    {
        // Chainage
        private double _Chainage;
        public double Chainage
        {
            get { return _Chainage; }
        }

        // X
        private double _X;
        public double X
        {
            get { return _X; }
        }

        // Y
        private double _Y;
        public double Y
        {
            get { return _Y; }
        }

        // Azimuth
        private double _Azimuth;
        public double Azimuth
        {
            get { return _Azimuth; }
        }

        // Radius
        private double _Radius;
        public double Radius
        {
            get { return _Radius; }
        }

        // Spiral Parameter
        private double _Parameter;
        public double Parameter
        {
            get { return _Parameter; }
        }

        // Segment length
        private double _Length;
        public double Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        /// <summary>
        /// Radius and Parameter are zeroed here; the longer constructors chain through this one and
        /// then overwrite them.
        /// </summary>
        public HzSegment(double chainage, double x, double y, double az, double length)
        {
            _Chainage = chainage;
            _X = x;
            _Y = y;
            _Azimuth = az;
            _Radius = 0;
            _Parameter = 0;
            _Length = length;
        }

        public HzSegment(double chainage, double x, double y, double az, double length, double radius)
            : this(chainage, x, y, az, length)
        {
            _Radius = radius;
        }

        public HzSegment(double chainage, double x, double y, double az, double length, double radius, double parameter)
            : this(chainage, x, y, az, length, radius)
        {
            _Parameter = parameter;
        }

        public HzSegment(BinaryReader reader)
        {
            this.FromStream(reader);
        }

        public void FromStream(BinaryReader reader)
        {
            // The leading Int32 is read to step past the counter that ToStream writes first; its
            // value is not stored in the segment.
            int Counter = reader.ReadInt32();

            _Chainage = reader.ReadDouble();
            _X = reader.ReadDouble();
            _Y = reader.ReadDouble();
            // Azimuth goes through Units.GraToRad on read and Units.RadToGra in ToStream, so a
            // read then write returns the same file value only while those two conversions stay
            // inverse.
            _Azimuth = Units.GraToRad(reader.ReadDouble());
            _Radius = reader.ReadDouble();
            _Parameter = reader.ReadDouble();
            _Length = reader.ReadDouble();
        }

        /// <summary>
        /// Writes the caller's counter, then the seven values in the order FromStream reads them;
        /// changing the order on either side breaks files written by the other.
        /// </summary>
        public void ToStream(BinaryWriter writer,int counter)
        {
            writer.Write(counter);

            writer.Write(_Chainage);
            writer.Write(_X);
            writer.Write(_Y);
            writer.Write(Units.RadToGra(_Azimuth));
            writer.Write(_Radius);
            writer.Write(_Parameter);
            writer.Write(_Length);
        }

        
    
        #region Methods

        public override string ToString()
        {
            // Azimuth is printed as held in memory, after the read conversion, not in the unit
            // stored in the file.
            return String.Format("Ch:{0:F3} X:{1:F4} Y:{2:F4} Az:{3:F4} R:{4:F3} A:{5:F3} L:{6:F3}",
                _Chainage, _X, _Y, _Azimuth, _Radius, _Parameter, _Length);
        }

        #endregion
    }
}
