using System;
using System.Drawing;
using System.Runtime.InteropServices;

public class BitmapRenderer : DisposableBase
{
	protected Color BaseColor = Color.FromArgb(255, 159, 63);

	protected Bitmap OutputBitmap;

	private void ReleaseBitmap()
	{
		Bitmap bitmap = OutputBitmap;
		if (bitmap != null)
		{
			bitmap.Dispose();
			OutputBitmap = null;
		}
	}

	/// <summary>
	/// One bar per byte, so bitmap width equals data.Length; columns greenStart to greenEnd
	/// inclusive use ch. Returns 0, or -1 with ErrorMessage set; an empty array fails in the Bitmap
	/// constructor.
	/// </summary>
	public int RenderWaveform(byte[] data, int greenStart, int greenEnd, int ch)
	{
		Graphics graphics = null;
		Pen pen = null;
		Pen pen2 = null;
		if (data != null && data.Length >= 0)
		{
			try
			{
				ReleaseBitmap();
				Bitmap bitmap = (OutputBitmap = new Bitmap(data.Length, (int)ThreadedWorker.BitmapHeight));
				graphics = Graphics.FromImage(bitmap);
				graphics.Clear(Color.Transparent);
				pen = new Pen(BaseColor);
				pen2 = new Pen(Color.FromArgb(ch));
				for (int i = 0; i < OutputBitmap.Width; i++)
				{
					if (i >= greenStart && i <= greenEnd)
					{
						// Bars rise from the bottom edge; at height 14 a byte of 5 spans y 14 to
						// 9.
						graphics.DrawLine(pen2, i, OutputBitmap.Height, i, OutputBitmap.Height - data[i]);
					}
					else
					{
						graphics.DrawLine(pen, i, OutputBitmap.Height, i, OutputBitmap.Height - data[i]);
					}
				}
				if (pen2 != null)
				{
					pen2.Dispose();
					pen2 = null;
				}
				if (pen != null)
				{
					pen.Dispose();
					pen = null;
				}
				if (graphics != null)
				{
					graphics.Dispose();
					graphics = null;
				}
				return 0;
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
				return -1;
			}
		}
		ErrorMessage = "";
		return -1;
	}

	public int RenderWaveform(byte[] data)
	{
		// Range -1 to -1 matches no column, so every bar uses BaseColor.
		return RenderWaveform(data, -1, -1, 0);
	}

	public Bitmap GetBitmap()
	{
		return OutputBitmap;
	}

	protected override void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				ReleaseBitmap();
				return;
			}
			finally
			{
				base.DisposeCore(true);
			}
		}
		base.DisposeCore(false);
	}
}
