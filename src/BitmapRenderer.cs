/*
 * Draws a byte array as a strip of vertical bars into a bitmap that the renderer keeps until the
 * next render or disposal. Each byte becomes a one-pixel column rising from the bottom edge by
 * that byte's value, in a bitmap ThreadedWorker.BitmapHeight pixels tall. GetBitmap returns that
 * stored bitmap itself, so a caller's reference is disposed by the next render or by Dispose.
 */
using System;
using System.Drawing;

public class BitmapRenderer : DisposableBase
{
	protected Color BaseColor = Color.FromArgb(255, 159, 63);

	protected Bitmap OutputBitmap;

	private void ReleaseBitmap()
	{
		if (OutputBitmap != null)
		{
			OutputBitmap.Dispose();
			OutputBitmap = null;
		}
	}

	/// <summary>
	/// One bar per byte, so bitmap width equals data.Length; columns greenStart to greenEnd
	/// inclusive use greenArgb. Returns 0, or -1 with ErrorMessage set; an empty array fails in the
	/// Bitmap constructor.
	/// </summary>
	public int RenderWaveform(byte[] data, int greenStart, int greenEnd, int greenArgb)
	{
		Graphics graphics = null;
		Pen basePen = null;
		Pen greenPen = null;
		if (data != null && data.Length >= 0)
		{
			try
			{
				// The previous bitmap is disposed before a new one replaces it, so only one bitmap
				// is held at a time.
				ReleaseBitmap();
				OutputBitmap = new Bitmap(data.Length, (int)ThreadedWorker.BitmapHeight);
				graphics = Graphics.FromImage(OutputBitmap);
				graphics.Clear(Color.Transparent);
				basePen = new Pen(BaseColor);
				greenPen = new Pen(Color.FromArgb(greenArgb));
				for (int i = 0; i < OutputBitmap.Width; i++)
				{
					if (i >= greenStart && i <= greenEnd)
					{
						// A bar runs from y = Height up to Height - data[i]; with height 14 a byte
						// of 10 fills y 4 to 14, while values above 14 reach past the top edge.
						graphics.DrawLine(greenPen, i, OutputBitmap.Height, i, OutputBitmap.Height - data[i]);
					}
					else
					{
						graphics.DrawLine(basePen, i, OutputBitmap.Height, i, OutputBitmap.Height - data[i]);
					}
				}
				if (greenPen != null)
				{
					greenPen.Dispose();
					greenPen = null;
				}
				if (basePen != null)
				{
					basePen.Dispose();
					basePen = null;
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
		// Null data ends here with an empty error text rather than an exception message.
		ErrorMessage = "";
		return -1;
	}

	public int RenderWaveform(byte[] data)
	{
		// A green range of -1 to -1 matches no column, since i starts at 0, so every bar uses
		// BaseColor.
		return RenderWaveform(data, -1, -1, 0);
	}

	public Bitmap GetBitmap()
	{
		return OutputBitmap;
	}

	protected override void DisposeCore(bool disposing)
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
