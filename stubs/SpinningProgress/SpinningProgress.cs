// STAND-IN for CircularProgress.SpinningProgress, a third-party spinner control that can't be had here.
// Written from MainForm's use of it: a ring of segments that turns on a WinForms timer while Enabled.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CircularProgress.SpinningProgress
{
	/// <summary>
	/// A ring of segments whose lit segment moves round while the control is enabled.
	/// </summary>
	public class SpinningProgress : UserControl
	{
		private const int SegmentCount = 12;
		private readonly Timer mTimer = new Timer();
		private int mTransistionSegment;
		private bool mBehindTransistionSegmentIsActive;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SpinningProgress()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
			mTimer.Interval = 100;
			mTimer.Tick += delegate
			{
				mTransistionSegment = (mTransistionSegment + 1) % SegmentCount;
				Invalidate();
			};
		}

		/// <summary>
		/// Gets or sets the milliseconds between two steps of the spin.
		/// </summary>
		public double AutoIncrementFrequency
		{
			get {return mTimer.Interval;}
			set {mTimer.Interval = Math.Max(1, (int)value);}
		}

		/// <summary>
		/// Gets or sets whether the segments behind the lit one are drawn lit as well.
		/// </summary>
		public bool BehindTransistionSegmentIsActive
		{
			get {return mBehindTransistionSegmentIsActive;}
			set {mBehindTransistionSegmentIsActive = value; Invalidate();}
		}

		/// <summary>
		/// Gets or sets the lit segment.
		/// </summary>
		public int TransistionSegment
		{
			get {return mTransistionSegment;}
			set {mTransistionSegment = value % SegmentCount; Invalidate();}
		}

		/// <summary>
		/// Spins while enabled.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			mTimer.Enabled = Enabled;
			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// Draws the ring.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			float radius = Math.Min(Width, Height) / 2f - 2;
			PointF centre = new PointF(Width / 2f, Height / 2f);
			for (int index = 0; index < SegmentCount; index++)
			{
				bool lit = index == mTransistionSegment || (mBehindTransistionSegmentIsActive && index < mTransistionSegment);
				double angle = index * 2 * Math.PI / SegmentCount;
				using (Pen pen = new Pen(lit ? ForeColor : Color.LightGray, Math.Max(2f, radius / 4)))
				{
					e.Graphics.DrawLine(pen,
						centre.X + (float)Math.Sin(angle) * radius / 2, centre.Y - (float)Math.Cos(angle) * radius / 2,
						centre.X + (float)Math.Sin(angle) * radius, centre.Y - (float)Math.Cos(angle) * radius);
				}
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Stops the timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				mTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
