using UnityEngine;
using System;
using System.Linq;
using FluffyUnderware.Curvy.Utils;
using FluffyUnderware.DevTools.Extensions;
using FluffyUnderware.Curvy.ThirdParty;
using FluffyUnderware.Curvy.ThirdParty.LibTessDotNet;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Position and Direction base class
    /// </summary>
    [Serializable]
    public class CurvyVectorRelative
    {
        [SerializeField]
        internal float m_Position;
        [SerializeField]
        internal int m_Direction = 1;

        public CurvyVectorRelative()
        {
        }

        public CurvyVectorRelative(CurvyVectorRelative org)
        {
            // Copies the fields directly, skipping validation and clamping.
            m_Position = org.m_Position;
            m_Direction = org.m_Direction;
        }

        public CurvyVectorRelative(float position, int direction)
        {
            // Direction is set before Position so that Validate, which runs inside the Position
            // setter, sees a consistent object.
            Direction = direction;
            Position = position;
        }

        /// <summary>
        /// Position in Curvy Spline
        /// </summary>
        /// <remarks>
        /// This is always relative Position (0..1), but processors or other code may work with Absolute positions
        /// </remarks>
        public float Position
        {
            get { return m_Position; }
            set
            {
                // Setting the same value skips Validate, so an out-of-range value already stored
                // stays unclamped.
                if (m_Position != value)
                {
                    m_Position = value;
                    Validate();
                }
            }
        }

        /// <summary>
        /// Direction modifier, used for various operations. Always 1 or -1.
        /// </summary>
        public int Direction
        {
            get { return m_Direction; }
            set
            {
                if (value != m_Direction)
                {
                    // Any value of zero or below becomes -1; for example, 0 gives -1 and 5 gives
                    // 1.
                    if (value > 0)
                        m_Direction = 1;
                    else
                        m_Direction = -1;
                }
            }
        }

        /// <summary>
        /// Checks if position is within range and corrects if needed
        /// </summary>
        public virtual void Validate()
        {
            m_Position = Mathf.Clamp01(m_Position);
        }
    }

    /// <summary>
    /// Tracks Position and Direction of a point on a Spline
    /// </summary>
    [Serializable]
    public class CurvyVector : CurvyVectorRelative
    {
        /// <summary>
        /// Absolute position tracking
        /// </summary>
        /// <remarks>
        /// if MaxDistance = -1, the position is relative (0..1), otherwise absolute (0..MaxDistance)
        /// </remarks>
        public float MaxDistance;

        public CurvyVector()
        {
            // -1 marks relative mode; Validate compares against it exactly.
            MaxDistance = -1;
        }

        public CurvyVector(CurvyVector org)
        {
            MaxDistance = org.MaxDistance;
            // Copies fields without validating, the same as the base copy.
            m_Position = org.m_Position;
            m_Direction = org.m_Direction;
        }

        public CurvyVector(float position, int direction)
            : this(position, direction, -1)
        {
        }

        public CurvyVector(float position, int direction, float maxDistance)
        {
            // MaxDistance must be set before Position, because the Position setter validates
            // against it.
            MaxDistance = maxDistance;
            Direction = direction;
            Position = position;
        }

        /// <summary>
        /// Converts to Absolute position tracking
        /// </summary>
        /// <param name="maxDistance">The value used for Absolute tracking</param>
        public void Absolute(float maxDistance)
        {
            MaxDistance = maxDistance;
            Validate();
        }

        /// <summary>
        /// Converts to Relative position tracking
        /// </summary>
        public void Relative()
        {
            MaxDistance = -1;
            Validate();
        }

        /// <summary>
        /// Checks if Position is within range and corrects if necessary
        /// </summary>
        /// <param name="maxDistance">The value used for Absolute tracking</param>
        public void Validate(float maxDistance)
        {
            MaxDistance = maxDistance;
            Validate();
        }

        /// <summary>
        /// Checks if Position is within range and corrects if necessary
        /// </summary>
        public override void Validate()
        {
            // Absolute mode clamps to the range 0 through MaxDistance; for example, 12 with
            // MaxDistance 10 becomes 10.
            if (MaxDistance == -1)
                base.Validate();
            else
                m_Position = Mathf.Clamp(m_Position, 0, MaxDistance);
        }
    }

    /// <summary>
    /// Holds a range with direction information
    /// </summary>
    [Serializable]
    public class CurvyRange
    {
        public enum RangeMode
        {
            Relative,
            Absolute,
            NonLinear
        }

        public RangeMode Mode;
        public float From;
        public float To;

        /// <summary>
        /// Only Absolute mode reads MaxDistance; its default of 0 clamps To to 0 until
        /// Validate(maxDistance) is called.
        /// </summary>
        public float MaxDistance;

        public CurvyRange()
        {
            Mode = RangeMode.Relative;
            From = 0;
            To = 1;
        }

        public CurvyRange(RangeMode mode, float from, float to)
        {
            Mode = mode;
            From = from;
            To = to;
        }

        /// <summary>
        /// To - From
        /// </summary>
        public float Length
        {
            // This can be negative until Validate runs.
            get { return To - From; }
        }

        /// <summary>
        /// Returns a relative CurvyRange
        /// </summary>
        public static CurvyRange Relative(float from, float to)
        {
            var result = new CurvyRange(RangeMode.Relative, from, to);
            result.Validate();
            return result;
        }

        /// <summary>
        /// Returns an absolute CurvyRange
        /// </summary>
        public static CurvyRange Absolute(float from, float to)
        {
            // MaxDistance is still 0 here, so the result is clamped to an empty range at 0; call
            // Validate(maxDistance) afterwards.
            var result = new CurvyRange(RangeMode.Absolute, from, to);
            result.Validate();
            return result;
        }

        /// <summary>
        /// Returns a nonlinear CurvyRange
        /// </summary>
        public static CurvyRange NonLinear(float from, float to)
        {
            var result = new CurvyRange(RangeMode.NonLinear, from, to);
            result.Validate();
            return result;
        }

        /// <summary>
        /// Validate Range and set current MaxDistance 
        /// </summary>
        /// <param name="maxDistance"></param>
        public void Validate(float maxDistance)
        {
            MaxDistance = maxDistance;
            Validate();
        }

        /// <summary>
        /// Validate Range
        /// </summary>
        public void Validate()
        {
            if (From < 0)
                From = 0;
            if (Mode == RangeMode.Absolute)
            {
                if (To > MaxDistance)
                    To = MaxDistance;
            }
            else
            {
                // Relative and NonLinear modes both clamp to the range 0 through 1.
                if (From > 1)
                    From = 1;
                if (To > 1)
                    To = 1;
            }
            // To is raised to From, so the range is never inverted; for example, From 0.6 and To
            // 0.2 gives 0.6 to 0.6.
            if (To < From)
                To = From;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            CurvyRange r = obj as CurvyRange;
            if (r == null)
                return false;
            else
                return Equals(r);
        }

        public bool Equals(CurvyRange with)
        {
            // Approximate float comparison; MaxDistance is not compared.
            return Mode == with.Mode && Mathf.Approximately(From, with.From) && Mathf.Approximately(To, with.To);
        }

        public override int GetHashCode()
        {
            // The hash uses exact float values while Equals uses an approximate match, so ranges
            // that compare equal may hash differently.
            return new HashTuple<RangeMode, float, float>(Mode, From, To).GetHashCode();
        }
    }

    /// <summary>
    /// Holds Distribution settings
    /// </summary>
    [Serializable]
    public class CurvyDistribution
    {
        public enum DistributionMode
        {
            /// <summary>
            /// Non-Uniform distribution
            /// </summary>
            NonLinear,
            /// <summary>
            /// Uniform distribution
            /// </summary>
            Distance,
            /// <summary>
            /// Angle-adaptive distribution
            /// </summary>
            Adaptive
        }

        public DistributionMode Mode;
        public float Step;
        
        public float MinDistance;
        public float Angle;

        public CurvyDistribution()
        {
            Mode = DistributionMode.Distance;
            Step = 1;
            MinDistance = 0.2f;
            Angle = 5;
        }

        public CurvyDistribution(DistributionMode mode, float step, float angle,float minDistance)
        {
            Mode = mode;
            Step = step;
            MinDistance = minDistance;
            Angle = angle;
        }

        /// <summary>
        /// Returns a non-uniform CurvyDistribution
        /// </summary>
        public static CurvyDistribution NonLinear(float step)
        {
            // The angle is set to 0 and the minimum distance to 5; Validate later raises the angle
            // to 0.001.
            return new CurvyDistribution(DistributionMode.NonLinear, step, 0, 5);
        }


        /// <summary>
        /// Returns an uniform CurvyDistribution
        /// </summary>
        public static CurvyDistribution Distance(float step)
        {
            return new CurvyDistribution(DistributionMode.Distance, step, 0, 5);
        }

        /// <summary>
        /// Returns an angle-adaptive CurvyDistribution
        /// </summary>
        /// <param name="angle">The angle threshold</param>
        /// <param name="minDistance">The minmimum distribution distance</param>
        public static CurvyDistribution Adaptive(float angle, float minDistance)
        {
            // A step of -1 is a placeholder for adaptive mode, and Validate raises it to 0.0001.
            return new CurvyDistribution(DistributionMode.Adaptive, -1, angle, minDistance);
        }

        /// <summary>
        /// Checks for valid setup
        /// </summary>
        /// <remarks>
        /// - Step must be larger than 0
        /// - Angle cannot be 0
        /// - MinDistance cannpt be 0
        /// </remarks>
        public void Validate()
        {
            // The angle is raised away from zero only; negative angles are left as they are.
            if (Mathf.Approximately(0,Angle))
                Angle = 0.001f;
            if (MinDistance < 0.001f)
                MinDistance = 0.001f;
            if (Step < 0.0001f)
                Step = 0.0001f;
        }

        public bool Equals(CurvyDistribution with)
        {
            return Mode == with.Mode && Mathf.Approximately(Step, with.Step) && Mathf.Approximately(MinDistance, with.MinDistance) && Mathf.Approximately(Angle, with.Angle);
        }

        public override int GetHashCode()
        {
            return new HashTuple<DistributionMode, float, float, float>(Mode, Step, MinDistance, Angle).GetHashCode();
        }
    }

}
