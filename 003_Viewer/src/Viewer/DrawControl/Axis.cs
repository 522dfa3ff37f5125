/*
 * Maps values between a world range [Min, Max] and a pixel range [MinPix, MaxPix] along one axis,
 * using Scale as world units per pixel. ComputeScale must run after the limits change, because
 * Screen2World and World2Screen read only the cached Scale. The default constructor leaves Scale
 * as NaN, so the conversions return NaN or 0 until then. IsReverse flips the pixel direction so
 * that MaxPix maps to Min.
 */
namespace Viewer.DrawControl
{
	using System;
	using System.Drawing;

	/// <summary>
	/// 对 X,Y 坐标轴的抽象
	/// </summary>
	public class Axis
	{
		internal Double m_Max = 0;
		internal Double m_Min = 0;
		internal float m_MaxPix = 0;
		internal float m_MinPix = 0;
		internal Double m_Scale;//显示比例
		internal Boolean m_IsReverse = false;

		public Double Max
		{
			get
			{
				return m_Max;
			}
			set
			{
				m_Max = value;
			}
		}

		public Double Min
		{
			get
			{
				return m_Min;
			}
			set
			{
				m_Min = value;
			}
		}

		public float MaxPix
		{
			get
			{
				return m_MaxPix;
			}
			set
			{
				m_MaxPix = value;
			}
		}

		public float MinPix
		{
			get
			{
				return m_MinPix;
			}
			set
			{
				m_MinPix = value;
			}
		}

		public Double Scale
		{
			get
			{
				return m_Scale;
			}
			set
			{
				m_Scale = value;
			}
		}

		public Boolean IsReverse
		{
			get
			{
				return this.m_IsReverse;
			}
			set
			{
				this.m_IsReverse = value;
			}
		}
		
		public Axis()
		{
			IsReverse = false;
			m_Scale = Double.NaN;
		}

		public Axis(Double minWorld, Double maxWorld, float minPix, float maxPix)
		{
			IsReverse = false;
			Min = minWorld;
			Max = maxWorld;
			MinPix = minPix;
			MaxPix = maxPix;
			ComputeScale();
		}

		/// <summary>
		/// Example: Min 0, Max 100, MinPix 0 and MaxPix 200 give a Scale of 0.5 world units per
		/// pixel.
		/// </summary>
		public Double ComputeScale()
		{
			if (Math.Abs(m_MaxPix - m_MinPix) >= float.MinValue)
			{
				m_Scale = (m_Max - m_Min) / (m_MaxPix - m_MinPix);
			}

			return m_Scale;
		}

		/// <summary>
		/// 把屏显坐标转换为地理坐标
		/// </summary>
		/// <param name="screenValue">屏显值</param>
		public Double Screen2World(float screenValue)
		{
			if (!Double.IsNaN(m_Scale))
			{
				// With that axis, pixel 40 gives 20 here, or 0 + (200 - 40) * 0.5 = 80 when the
				// axis is reversed.
				if (!IsReverse)
				{
					return m_Min + ((screenValue - m_MinPix) * m_Scale);
				}
				else
				{
					return m_Min + ((m_MaxPix - screenValue) * m_Scale);
				}
			}
			return Double.NaN;
		}

		/// <summary>
		/// 把地理坐标转换成屏显坐标
		/// </summary>
		/// <param name="worldValue">地理值</param>
		public float World2Screen(Double worldValue)
		{
			if (!Double.IsNaN(m_Scale))
			{
				float ret;
				
				if (!IsReverse)
				{
					ret = m_MinPix + (float)((worldValue - m_Min) / m_Scale);
				}
				else
				{
					ret = m_MinPix + (float)((m_Max - worldValue) / m_Scale);
				}
				
				// Keeps the result within ±1e9 pixels, such as for a world value far outside the
				// range, while preserving its sign.
				if (Math.Abs(ret) > 1e9) ret = Math.Sign(ret) * 1e9f;//限制最大值
					
				return ret;
			}

			return 0;
		}

		public virtual void Draw(Graphics g, GraphicalSetting prop)
		{
		}
	}
}
