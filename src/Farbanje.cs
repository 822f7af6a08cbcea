/*
 * Keeps references to the paint and mask textures of nails 1 to 5, taken from each nail at Start.
 * Each frame that painting is allowed, it turns a press on a nail into one stamp and a drag into
 * stamps spaced along the path. A press or a pattern first pushes that nail's pixels onto the undo
 * stack, and UndoAction restores the latest entry. NapraviKrug rebuilds the brush as a square
 * alpha table for the round, dot and spray modes, and Preko blends each stamped pixel over the old
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Paints the nails: a press or drag on a nail stamps the brush in the polish colour at the hit's
/// texture coordinate. A polish that is not "regular" also marks the glitter mask.
/// </summary>
public class Farbanje : MonoBehaviour
{
	/// <summary>
	/// Static, so it outlives a scene load; Parser.ClearAll sets it back to true.
	/// </summary>
	public static bool isInFarbanjeMode = true;

	public Renderer rendererTrenutnogNokta;
	public string lakType = "regular";

	private Camera kamera;
	private Color32 boja = new Color32(255, 0, 0, 255);
	/// <summary>Brush alpha, brushSize by brushSize.</summary>
	private float[] cetkica;
	private int brushSize;
	private bool isTackice;
	private bool isSprej;

	/// <summary>
	/// Indexed by nail number 1 to 5; slot 0 is never filled, because LoadTextureFromHand starts at
	/// 1.
	/// </summary>
	private Texture2D[] texCrtanje = new Texture2D[6];
	private Texture2D[] texMaske = new Texture2D[6];

	/// <summary>
	/// Each entry holds the nail number and two pixel arrays, the paint first and the mask second,
	/// as they were before the step.
	/// </summary>
	private Stack<KeyValuePair<int, Color[][]>> undo = new Stack<KeyValuePair<int, Color[][]>>();
	/// <summary>
	/// -1 means no stroke is running; a positive value is the nail the current stroke began on.
	/// </summary>
	private int nokatPoteza = -1;
	private Vector2 prethodnaTacka;

	void Awake()
	{
		kamera = GameObject.Find("Main Camera").camera;
		SetParametarskuCetkicu(40);
	}

	void Start()
	{
		// This runs in Start rather than Awake so that every NokatBase has already made its
		// textures in its own Awake.
		LoadTextureFromHand();
	}

	void Update()
	{
		// Any blocking state also ends a running stroke, so a later drag or release does not
		// continue it.
		if (!isInFarbanjeMode || !InterfejsAnimacije.isInEditMode || Parser.isZoomOut || Interfejs.copyActiveState != -1
			|| GameObject.Find("MaskaScroll") != null)
		{
			nokatPoteza = -1;
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			int nokat = PronadjiNokat(out hit);
			if (nokat > 0)
			{
				nokatPoteza = nokat;
				rendererTrenutnogNokta = hit.collider.renderer;
				// The snapshot is taken before the first stamp, so one undo entry covers the whole
				// stroke and restores the nail to how it was before the press.
				SaveUndo(nokat);
				prethodnaTacka = hit.textureCoord;
				Oboji(nokat, hit.textureCoord);
			}
		}
		else if (Input.GetMouseButton(0) && nokatPoteza > 0 && !isTackice)
		{
			RaycastHit hit;
			if (PronadjiNokat(out hit) == nokatPoteza)
			{
				// Stamps along the drag so a fast move still leaves a line.
				int size = texCrtanje[nokatPoteza].width;
				float razmak = Vector2.Distance(prethodnaTacka, hit.textureCoord) * size;
				// With the 128-pixel texture, brush 40 and a move from u 0.1 to 0.5: 0.4*128 =
				// 51.2 pixels over a spacing of 40/4 = 10 gives 5 stamps, at t 0.2 to 1. The spray
				// brush of 3 makes 3/4 = 0 in integer division, so Max raises the spacing to 1.
				int koraka = Mathf.RoundToInt(Mathf.Max(1, razmak / Mathf.Max(1, brushSize / 4)));
				for (int i = 1; i <= koraka; i++)
				{
					float t = (float)i / koraka;
					Oboji(nokatPoteza, new Vector2(prethodnaTacka.x + (hit.textureCoord.x - prethodnaTacka.x) * t, prethodnaTacka.y + (hit.textureCoord.y - prethodnaTacka.y) * t));
				}
				// The point only advances while the pointer is on the stroke's nail, so coming
				// back onto the nail draws a line from where the pointer left it.
				prethodnaTacka = hit.textureCoord;
			}
		}
		else if (Input.GetMouseButtonUp(0) && nokatPoteza > 0)
		{
			nokatPoteza = -1;
			GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().ShowUndoButton();
		}
	}

	int PronadjiNokat(out RaycastHit hit)
	{
		// The mask 1 << 9 tests only layer 9, up to 500 units away.
		if (Physics.Raycast(kamera.ScreenPointToRay(Input.mousePosition), out hit, 500f, 1 << 9))
		{
			NokatBase nokat = hit.collider.GetComponent<NokatBase>();
			if (nokat != null)
				return nokat.index;
		}
		return -1;
	}

	void Oboji(int nokat, Vector2 uv)
	{
		Texture2D tex = texCrtanje[nokat];
		Texture2D maska = texMaske[nokat];
		// For example, uv (0.5, 0.25) on a 128-pixel texture gives the centre (64, 32).
		int cx = (int)(uv.x * tex.width), cy = (int)(uv.y * tex.height);
		// Spray lays 12 stamps, each shifted by -12 to 12 pixels on each axis, because the integer
		// Random.Range excludes its upper bound of 13.
		int broj = isSprej ? 12 : 1;
		for (int k = 0; k < broj; k++)
		{
			int ox = cx, oy = cy;
			if (isSprej)
			{
				ox += Random.Range(-12, 13);
				oy += Random.Range(-12, 13);
			}
			for (int y = 0; y < brushSize; y++)
				for (int x = 0; x < brushSize; x++)
				{
					float a = cetkica[y * brushSize + x];
					if (a <= 0)
						continue;
					// This centres the brush on the point: a 40 brush at x 64 covers x 44 to 83.
					int px = ox - brushSize / 2 + x, py = oy - brushSize / 2 + y;
					tex.SetPixel(px, py, Preko(tex.GetPixel(px, py), boja, a));
					if (lakType != "regular")
						maska.SetPixel(px, py, Color.white);
				}
		}
		// Apply runs once, after every stamp is set; the mask is applied too, even for regular
		// polish, which leaves the mask unchanged.
		tex.Apply();
		maska.Apply();
	}

	/// <summary>The colour laid with that cover over what the nail had.</summary>
	static Color Preko(Color stara, Color nova, float a)
	{
		// Old transparent and a = 0.5 give alfa 0.5 and k 0, so the new colour shows at half
		// cover; old opaque white under red at 0.5 gives alfa 1 and k 0.5, so the result is (1,
		// 0.5, 0.5).
		float alfa = a + stara.a * (1 - a);
		// This guards the divisions below, which need alfa above 0.
		if (alfa <= 0)
			return stara;
		float k = stara.a * (1 - a) / alfa;
		return new Color(nova.r * a / alfa + stara.r * k, nova.g * a / alfa + stara.g * k, nova.b * a / alfa + stara.b * k, alfa);
	}

	/// <summary>A round brush of that diameter in texture pixels.</summary>
	public void SetParametarskuCetkicu(int size)
	{
		isTackice = false;
		isSprej = false;
		NapraviKrug(size);
	}

	/// <summary>The dot brush: one dot a press, a full, half or quarter dot.</summary>
	public void SetTeksturaCetkicu(int divider)
	{
		// Dividers 1, 2 and 4 give dots of 32, 16 and 8 pixels.
		NapraviKrug(Mathf.RoundToInt(32f / divider));
		isTackice = true;
		isSprej = false;
	}

	public void SetSprejCetkicu()
	{
		NapraviKrug(3);
		isTackice = false;
		isSprej = true;
	}

	void NapraviKrug(int size)
	{
		brushSize = size;
		cetkica = new float[size * size];
		float r = size / 2f;
		for (int y = 0; y < size; y++)
			for (int x = 0; x < size; x++)
			{
				float d = Vector2.Distance(new Vector2(x + 0.5f, y + 0.5f), new Vector2(r, r));
				// Each cell's alpha is set from its centre's distance to the circle centre, giving
				// a one-pixel soft edge. For size 40 (r 20), cells near the centre get 1, cells at
				// distance 20 get 0.5, and corner cells get 0, which Oboji skips.
				cetkica[y * size + x] = Mathf.Clamp01(r - d + 0.5f);
			}
	}

	public void SetBrush(Color32 color)
	{
		boja = color;
	}

	/// <summary>Cell x,y of the 4x4 pattern atlas, tinted, over the current nail.</summary>
	public void SetPatern(Texture2D atlas, int x, int y, Color color)
	{
		int nokat = StikerManager.currentNail.GetComponent<NokatBase>().index;
		Texture2D tex = texCrtanje[nokat];
		SaveUndo(nokat);
		// With a 512-pixel atlas, each cell is 128 pixels, so on a 128-pixel nail each pixel reads
		// one atlas pixel. Cell y counts from the bottom, as GetPixel does.
		int cell = atlas.width / 4;
		for (int py = 0; py < tex.height; py++)
			for (int px = 0; px < tex.width; px++)
			{
				Color p = atlas.GetPixel(x * cell + px * cell / tex.width, y * cell + py * cell / tex.height);
				if (p.a <= 0)
					continue;
				// The atlas pixel is tinted by multiplying each channel, made opaque, and then
				// laid with the atlas pixel's own alpha as cover; the glitter mask is left as it
				// is.
				tex.SetPixel(px, py, Preko(tex.GetPixel(px, py), new Color(p.r * color.r, p.g * color.g, p.b * color.b, 1), p.a));
			}
		tex.Apply();
		GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().ShowUndoButton();
	}

	void SaveUndo(int nokat)
	{
		// GetPixels returns new arrays, so the entry keeps the pixels as they were even while
		// painting goes on.
		undo.Push(new KeyValuePair<int, Color[][]>(nokat, new Color[][] { texCrtanje[nokat].GetPixels(), texMaske[nokat].GetPixels() }));
	}

	public void UndoAction()
	{
		if (undo.Count == 0)
			return;
		KeyValuePair<int, Color[][]> potez = undo.Pop();
		texCrtanje[potez.Key].SetPixels(potez.Value[0]);
		texCrtanje[potez.Key].Apply();
		texMaske[potez.Key].SetPixels(potez.Value[1]);
		texMaske[potez.Key].Apply();
		if (undo.Count == 0)
			GameObject.Find("Interfejs kamera").GetComponent<Interfejs>().HideUndoButton();
	}

	/// <summary>Clears the current nail's paint.</summary>
	public void Clear()
	{
		// Clear and ResetTexture push no undo entry.
		Obrisi(StikerManager.currentNail.GetComponent<NokatBase>().index);
	}

	/// <summary>Clears every nail's paint.</summary>
	public void ResetTexture()
	{
		for (int i = 1; i <= 5; i++)
			Obrisi(i);
	}

	void Obrisi(int nokat)
	{
		// A new Color array holds only (0,0,0,0), so both textures become fully transparent.
		Color[] prazno = new Color[texCrtanje[nokat].width * texCrtanje[nokat].height];
		texCrtanje[nokat].SetPixels(prazno);
		texCrtanje[nokat].Apply();
		texMaske[nokat].SetPixels(prazno);
		texMaske[nokat].Apply();
	}

	/// <summary>Takes the nails' textures again, after a loaded design or a copy replaced them.</summary>
	public void LoadTextureFromHand()
	{
		for (int i = 1; i <= 5; i++)
		{
			NokatBase nokat = Parser.getSakaObject(i).GetComponent<NokatBase>();
			// These are the nail's own texture objects, the ones its material shows, so painting
			// here shows on the nail once Apply runs.
			texCrtanje[i] = nokat.texFarbanje;
			texMaske[i] = nokat.texMaskaSljokice;
		}
	}
}
