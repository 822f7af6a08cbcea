// Stand-in for TextureScale, a community texture utility: scales a texture's pixels in place.
using UnityEngine;

public static class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] src = tex.GetPixels();
		int w = tex.width, h = tex.height;
		Color[] dst = new Color[newWidth * newHeight];
		for (int y = 0; y < newHeight; y++)
			for (int x = 0; x < newWidth; x++)
			{
				float fx = newWidth > 1 ? x * (w - 1f) / (newWidth - 1) : 0, fy = newHeight > 1 ? y * (h - 1f) / (newHeight - 1) : 0;
				int x0 = (int)fx, y0 = (int)fy, x1 = System.Math.Min(x0 + 1, w - 1), y1 = System.Math.Min(y0 + 1, h - 1);
				float tx = fx - x0, ty = fy - y0;
				Color a = Lerp(src[y0 * w + x0], src[y0 * w + x1], tx), b = Lerp(src[y1 * w + x0], src[y1 * w + x1], tx);
				dst[y * newWidth + x] = Lerp(a, b, ty);
			}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(dst);
		tex.Apply();
	}

	static Color Lerp(Color a, Color b, float t)
	{
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}
