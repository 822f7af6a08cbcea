/*
 * Builds the design scene in an order its lookups depend on: cameras and light, the mesh templates
 * at x 1000 and -500, the hand, the shared pieces, the interface panels, and last the painting
 * components on Farbanje. StikerManager finds Stiker and Cirkon by name, so Templates must run
 * before it, and Jewelovanje takes the mask that Shop returns. As panels are built they are stored
 * in fields of the InterfejsAnimacije on the interface camera. Player.Through raycasts only on the
 * target's layer, so the layers keep hits apart: 15 the palm, 9 the nails, 16 the rings, 10 the
 * templates, 11 the tabs.
 */
using UnityEngine;
using static Host.Build;

namespace Host
{
	/// <summary>
	/// Scene 1, the design: the hand and its nails before the main camera, and the interface before
	/// the interface camera at x -167: the step cards, the palettes, the shop, the command holders,
	/// the photo and share panels. Panels that the code moves start where the code hides them.
	/// </summary>
	static class Scene1
	{
		/// <summary>
		/// Panel offsets below are measured from here; Interfejs RIGHT at X + 7.9, for one, stands
		/// at x -159.1.
		/// </summary>
		const float X = -167f;

		public static void Build()
		{
			GameObject kamera = O("Interfejs kamera", null, X, 0, 0);
			Kamera(kamera, true);
			GameObject mainCamera = O("Main Camera", null, 0, 0.5f, -12);
			Kamera(mainCamera, false);
			mainCamera.Add<AnimationSaka>();
			Kamera(O("ThumbCamera", null, 0, 0.5f, -12), false);
			O("Directional light").A(C("svetlo se rotira"));
			O("WorldSphere", null, 0, 0, 200).Add<MeshRenderer>();

			Meshes();
			Saka(mainCamera);
			Templates();
			// Only created here; its components come last, once Shop has returned the mask.
			GameObject farbanje = O("Farbanje");

			Shared.Loading(X + 56.88f);
			O("LanguageManager").Add<LanguageManager>();
			Shared.Popups(X, new Vector3(-108.92f, 19.1f, 27.22f), 17);
			Shared.DailyRewards(X);

			InterfejsAnimacije ia = kamera.Add<InterfejsAnimacije>();
			Interfejs interfejs = kamera.Add<Interfejs>();
			interfejs.tackaPuna = new Sprite { name = "tacka puna" };
			interfejs.tackaSuplja = new Sprite { name = "tacka suplja" };
			ia.mainCamera = mainCamera;

			Kartice(ia);
			Levo(ia);
			Desno(ia);
			GameObject maska = Shop();
			Komande(ia);
			Photo(ia);
			InApp();

			farbanje.Add<FarbanjeManager>();
			farbanje.Add<Farbanje>();
			farbanje.Add<Stikerovanje>();
			StikerManager sm = farbanje.Add<StikerManager>();
			// Find matches exact names, so these resolve to the templates from Templates, not to
			// Cirkon0 to Cirkon2 from Meshes.
			sm.stiker = GameObject.Find("Stiker");
			sm.cirkon = GameObject.Find("Cirkon");
			Jewelovanje jw = farbanje.Add<Jewelovanje>();
			jw.kamera = mainCamera.camera;
			jw.maskaScroll = maska;
		}

		static void Meshes()
		{
			GameObject oblici = O("HolderNoktiMesh", null, 1000, 0, 0);
			// The four nail-shape quads share the centre (0.1, 1.24) and differ in width and
			// height: New2, 0.8 by 1.4, spans y 0.54 to 1.94.
			MeshObject("New1", oblici, Quad("New1", 0.1f, 1.24f, 0.8f, 1.1f));
			MeshObject("New2", oblici, Quad("New2", 0.1f, 1.24f, 0.8f, 1.4f));
			MeshObject("New3", oblici, Quad("New3", 0.1f, 1.24f, 0.9f, 0.9f));
			MeshObject("New4", oblici, Quad("New4", 0.1f, 1.24f, 0.7f, 1.3f));
			GameObject cirkoni = O("RhinestonesMesh", null, 1000, 0, 0);
			for (int i = 0; i < 3; i++)
				MeshObject("Cirkon" + i, cirkoni, Quad("Cirkon" + i, 0, 0, 1, 1));
			GameObject prstenje = O("RingsMesh", null, 1000, 0, 0);
			for (int i = 0; i < 2; i++)
				MeshObject("Ring" + i, prstenje, Quad("Ring" + i, 0, 0, 1, 0.4f));
			foreach (string holder in new[] { "LakMesh", "StakloMesh" })
			{
				GameObject h = O(holder, null, 1000, 0, 0);
				for (int i = 0; i < 2; i++)
					MeshObject("Bocica" + i, h, Quad(holder + i, 0, 0, 1, 1));
			}
			GameObject poklopci = O("PoklopacMesh", null, 1000, 0, 0);
			for (int i = 0; i < 2; i++)
				MeshObject(i.ToString(), poklopci, Quad("Poklopac" + i, 0, 0, 1, 0.5f));
		}

		/// <summary>The hand: its palm turns it (layer 15), its nails take paint (layer 9), its rings answer on layer 16.</summary>
		static void Saka(GameObject mainCamera)
		{
			GameObject saka = O("HandLoRezNailsHiRezLinked06 1", null, 0, 0, 0, 15);
			saka.Add<MeshRenderer>();
			saka.Add<Animator>();
			saka.Add<SakaBase>();
			saka.Add<RotacijaRuke>().mainCamera = mainCamera.camera;
			BoxCollider dlan = saka.Add<BoxCollider>();
			// The palm box is 5 by 3, centred 2 below the hand's origin and 0.5 behind it.
			dlan.center = new Vector3(0, -2, 0.5f);
			dlan.size = new Vector3(5, 3, 0.5f);
			string[] imena = { "1ThumbEdgeNAIL_OBJ", "2IndexEdgeNAIL_OBJ", "3MiddleEdgeNAIL_OBJ", "4RingEdgeNAIL_OBJ", "5PinkyEdgeNAIL_OBJ" };
			Vector3[] mesta = { new Vector3(-2.6f, -1, 0), new Vector3(-1.3f, 0.2f, 0), new Vector3(-0.1f, 0.5f, 0), new Vector3(1.1f, 0.3f, 0), new Vector3(2.2f, -0.2f, 0) };
			for (int i = 0; i < 5; i++)
			{
				// imena and mesta pair by index, one name and one place for each of the five
				// nails, all on layer 9.
				GameObject nokat = O(imena[i], saka, mesta[i].x, mesta[i].y, 0, 9);
				nokat.Add<MeshFilter>();
				nokat.Add<MeshCollider>();
				nokat.Add<MeshRenderer>();
				nokat.Add<NokatBase>();
				GameObject oblici = O("Oblici", nokat);
				foreach (string oblik in new[] { "New1", "New2", "New3", "New4" })
					O(oblik, oblici);
				O("CirkonHolder", nokat);
				O("StikerHolder", nokat);
				// The first nail gets no ring, so finger i carries RingInstanca_(i - 1), 0 to 3.
				if (i >= 1)
				{
					// The ring is a child of the hand, not the nail: 0.1 right, 0.45 up and 0.05
					// nearer the camera, so the nail at (-1.3, 0.2) gets its ring at (-1.2, 0.65).
					GameObject ring = O("RingInstanca_" + (i - 1), saka, mesta[i].x + 0.1f, mesta[i].y + 0.45f, -0.05f, 16);
					ring.Add<BoxCollider>().size = new Vector3(0.9f, 0.35f, 0.3f);
					MeshObject("RingWithStone", ring, null);
					MeshObject("Rhinestone", ring, null);
					ring.Add<Jewel>();
				}
			}
		}

		static void Templates()
		{
			// The rhinestone template sits at x -500 on layer 10, scaled to 0.3.
			GameObject cirkon = MeshObject("Cirkon", null, null, -500, 0, 0);
			cirkon.layer = 10;
			cirkon.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			cirkon.Add<BoxCollider>();
			cirkon.Add<LastRotation>();
			cirkon.Add<Cirkon>();
			GameObject stiker = MeshObject("Stiker", null, Quad("Stiker", 0, 0, 1, 1), 0, 0, 0);
			stiker.layer = 10;
			stiker.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			stiker.Add<BoxCollider>();
			stiker.Add<LastRotation>();
			stiker.Add<Stiker>();

			// The instance templates stand together at (1000, 10), the shop sprites at y 20 and
			// the purchase effects at y 30.
			GameObject rh = O("RhinestonesInstanca", null, 1000, 10, 0);
			MeshObject("Rhinestone", rh, null);
			GameObject ri = O("RingInstanca", null, 1000, 10, 0);
			MeshObject("RingWithStone", ri, null);
			MeshObject("Rhinestone", ri, null);
			MeshObject("Quad", O("PaternInstanca", null, 1000, 10, 0), null);
			MeshObject("StikerInstanca", null, null, 1000, 10, 0).Add<Stiker>();
			GameObject lak = O("LAK za instancu", null, 1000, 10, 0);
			foreach (string deo in new[] { "DalreRoLak", "DalreRoStaklo", "poklopac" })
				MeshObject(deo, lak, null);
			O("Predmet za kupovinu Cena", null, 1000, 20, 0).Add<SpriteRenderer>().sprite = new Sprite { name = "cena" };
			O("Predmet za kupovinu Kupljen", null, 1000, 20, 0).Add<SpriteRenderer>().sprite = new Sprite { name = "kupljen" };
			GameObject bljesak = O("Bljesak Gem kupovina", null, 1000, 30, 0);
			bljesak.Add<ParticleSystem>();
			O("Iskre", bljesak).Add<ParticleSystem>();
			O("Kreditna kartica", null, 1000, 30, 0).A(C("Kreditna kartica placa"));
		}

		/// <summary>The step cards: skin colours on the left, nail shapes on both sides.</summary>
		static void Kartice(InterfejsAnimacije ia)
		{
			GameObject levo = O("Interfejs kartice levo", null, X - 10, 0, 30);
			GameObject desno = O("Interfejs kartice desno", null, X + 10, 0, 30);
			ia.bojaKoze = O("Kartica boja koze", levo);
			// Both left cards slide 6 to the right and the right card 6 to the left, each with
			// StartEvent and EndEvent at its ends.
			ia.bojaKoze.A(C("Kartica nokti izlazi").Move("", "x", 0, 6).Ends());
			ia.bojaKoze.Add<AnimBojaKoze>();
			for (int i = 0; i < 6; i++)
				B("BojaKoze_" + i, ia.bojaKoze, i % 2 == 0 ? -0.9f : 0.9f, 1.8f - i / 2 * 1.8f, 0, 0.8f, 0.8f);
			ia.oblikNoktaLevi = O("Kartica oblik levo", levo);
			ia.oblikNoktaLevi.A(C("Kartica nokti izlazi").Move("", "x", 0, 6).Ends());
			ia.oblikNoktaLevi.Add<AnimOblikNoktaLevi>();
			B("NoktiShape_New1", ia.oblikNoktaLevi, 0, 1.2f, 0, 1.4f, 1.8f);
			B("NoktiShape_New2", ia.oblikNoktaLevi, 0, -1.2f, 0, 1.4f, 1.8f);
			ia.oblikNoktaDesni = O("Kartica oblik desno", desno);
			ia.oblikNoktaDesni.A(C("Kartica nokti izlazi").Move("", "x", 0, -6).Ends());
			ia.oblikNoktaDesni.Add<AnimOblikNoktaDesni>();
			B("NoktiShape_New3", ia.oblikNoktaDesni, 0, 1.2f, 0, 1.4f, 1.8f);
			B("NoktiShape_New4", ia.oblikNoktaDesni, 0, -1.2f, 0, 1.4f, 1.8f);

			// At y about 20 this popup is outside the interface camera's view, which at size 5
			// covers y -5 to 5.
			GameObject popup = O("Popup reset", null, -167.2771f, 20.136738f, 27.22375f);
			// Only x and y are keyed, from half size to full in 0.3 seconds.
			popup.A(C("Popup reset", 0.3f).Curve("", "localScale.x", 0, 0.5f, 0.3f, 1).Curve("", "localScale.y", 0, 0.5f, 0.3f, 1));
			T("New Text", popup, 0, 0.6f);
			B("ShapeChangeOK", popup, -1.2f, -1.5f, -0.5f, 2, 1);
			B("ShapeChangeClose", popup, 1.2f, -1.5f, -0.5f, 2, 1);
		}

		/// <summary>The brushes on the left.</summary>
		static void Levo(InterfejsAnimacije ia)
		{
			GameObject levo = O("Interfejs LEFT", null, X - 6.8f, 0, 30);
			ia.cetkiceHolder = O("Cetkice Holder", levo, -4, 0, 0);
			// The leave clip reverses the enter clip and fires EndEvent at 0.5, its default full
			// length.
			ia.cetkiceHolder.A(C("Izlaze cetkice").Move("", "x", -4, 0.6f), C("Odlaze cetkice").Move("", "x", 0.6f, -4).Event(0.5f, "EndEvent"));
			ia.cetkiceHolder.Add<AnimCetkiceOdlaze>();
			GameObject cetkice = O("Cetkice_0", ia.cetkiceHolder);
			cetkice.A(C("Izabrana velika cetkica"), C("Izlazi srednja cetkica"), C("izabrana za tackice"), C("izabrana tanka cetkica"), C("izabran sprej"));
			string[] imena = { "Cetkice_4", "Cetkice_2", "Cetkice_1", "Cetkice_3", "Cetkice_14" };
			for (int i = 0; i < imena.Length; i++)
				O("Cetkice_6", B(imena[i], cetkice, 0, 3 - 1.1f * i, 0, 0.9f, 0.9f)).Add<SpriteRenderer>();
			for (int i = 1; i <= 3; i++)
				B("tackica " + i, ia.cetkiceHolder, 1.5f, -2.5f + 0.6f - 0.6f * i, 0, 0.5f, 0.5f);
			ia.cetkicaVisiHolder = O("Cetkica koju koristish", levo, 1.5f, 3, 0);
			ia.cetkicaVisiHolder.A(C("Cetkica koju koristish izlazi"));
		}

		/// <summary>The right interface: the tabs, the polish bottle, the shelves and the palettes.</summary>
		static void Desno(InterfejsAnimacije ia)
		{
			GameObject desno = O("Interfejs RIGHT", null, X + 7.9f, 0, 30);
			// It starts 14 to the right of Interfejs RIGHT and its clip brings it to 0.
			ia.interfaceRight = O("Interfejs Desni koj se krece", desno, 14, 0, 0);
			ia.interfaceRight.A(C("Interfejs desni se sklanja").Move("", "x", 14, 0).Ends());
			ia.interfaceRight.Add<AnimInterfejsRight>();

			GameObject kategorije = O("KATEGORIJE", ia.interfaceRight);
			// Each category clip fires EndEvent at its start with its own name as an extra value.
			kategorije.A(C("Polisher kategorija").Event(0, "EndEvent", "Polisher kategorija"), C("Cirkon kategorija").Event(0, "EndEvent", "Cirkon kategorija"),
				C("jewels kategorija").Event(0, "EndEvent", "jewels kategorija"), C("Sticker kategorija").Event(0, "EndEvent", "Sticker kategorija"));
			kategorije.Add<ModeManager>();
			string[] tabovi = { "Tekst lakovi", "Tekst cirkoni", "Tekst nakit", "Tekst stikeri" };
			for (int i = 0; i < 4; i++)
				B(tabovi[i], kategorije, -9.5f + 2 * i, 4.3f, 0, 1.8f, 0.7f, 11).Add<TextMesh>();

			ia.lakHolder = O("Lak holder", ia.interfaceRight, 2.5f, 2.2f, 0);
			ia.lakHolder.A(C("izalzi lak").Move("", "x", 2.5f, -1.5f));
			GameObject opi = B("OPI", ia.lakHolder, 0, 0, 0, 1, 1.2f);
			foreach (string deo in new[] { "OPILak", "OPIStaklo", "poklopac" })
				MeshObject(deo, opi, null);

			ia.paterniHolder = O("Paterni holder", ia.interfaceRight, 2.5f, 0.2f, 0);
			ia.paterniHolder.A(C("Paterni izlaze").Move("", "x", 2.5f, -1.5f));
			Texture2D atlas = (Texture2D)Resources.Load("Texture/Paterni");
			foreach (string polica in new[] { "Polica za kupovinu nova_5", "drugaPolica za kupovinu nova_5" })
			{
				// The second shelf, picked by its name's prefix, stands 2 below the first; both
				// quads get the same atlas as _node_2.
				GameObject p = B(polica, ia.paterniHolder, 0, polica.StartsWith("druga") ? -2 : 0, 0, 1, 1);
				p.Add<Patern>();
				MeshObject("Quad", p, null).renderer.material.SetTexture("_node_2", atlas);
			}

			ia.cirkoniHolder = Paleta("Cirkoni holder", ia.interfaceRight, "Rhinestone_");
			ia.jewelHolder = Paleta("Jewel holder", ia.interfaceRight, "RingInterface_");
			ia.stickeHolder = Paleta("Stiker holder", ia.interfaceRight, "StikerInterface_");

			GameObject change = O("cirkon interfejs", ia.interfaceRight, -3.3f, 0, -1);
			change.A(C("Cirkon interfejs izlazi", 0.3f).Pop("Change").Pop("Place"));
			// Change is kept in a field; both buttons start shrunk and appear when the clip pops
			// them.
			ia.changeComand = B("Change", change, 0, 0.45f, 0, 1.6f, 0.8f);
			ia.changeComand.Hidden();
			B("Place", change, 0, -0.45f, 0, 1.6f, 0.8f).Hidden();
		}

		static GameObject Paleta(string name, GameObject parent, string slot)
		{
			GameObject paleta = O(name, parent, 2.5f, 0, 0);
			// Enter moves the palette from 2.5 to -1.5; leave returns it and fires EndEvent at
			// 0.5.
			paleta.A(C("Cirkoni izlaze").Move("", "x", 2.5f, -1.5f), C("Cirkoni odlaze").Move("", "x", -1.5f, 2.5f).Event(0.5f, "EndEvent"));
			paleta.Add<AnimPaleteOdlaze>();
			for (int i = 0; i < 3; i++)
			{
				GameObject s = B(slot + i, paleta, 0, 2.2f - 2 * i, 0, 1, 1);
				s.A(C("Gem se pojavljuje", 0.3f).Event(0, "StartEvent"), C("Idle Gems", 1));
				if (slot == "Rhinestone_")
				{
					s.Add<MeshFilter>();
					s.Add<Cirkon>();
				}
				else if (slot == "RingInterface_")
				{
					MeshObject("RingWithStone", s, null);
					MeshObject("Rhinestone", s, null);
					s.Add<Jewel>();
				}
				else
					s.Add<Stiker>();
			}
			return paleta;
		}

		/// <summary>The shop: five rows of three items scrolling on one clip, behind a mask.</summary>
		static GameObject Shop()
		{
			// SHOP stands 12 below the camera; the clip raises Ceo 12, bringing it to y 0.
			GameObject ceo = O("Ceo SHOP", O("SHOP", null, X, -12, 15));
			ceo.A(C("SHOP izlazi").Move("", "y", 0, 12).Ends());
			ceo.Add<AnimCeoShop>();
			GameObject maska = Maska("MaskaScroll", ceo, 0, 0, 1);
			GameObject polica = O("Polica za kupovinu pozadina", ceo);
			polica.Add<ShopKarticeManager>().kamera = GameObject.Find("Interfejs kamera");
			for (int r = 0; r < 5; r++)
			{
				GameObject red = O("Holder kupovina red_" + r, polica);
				// Only the rows between y 3 and -2.3 show: the rest of the strip is folded away.
				const float L = 200f / 30;
				// Each row gets its own new clip, L = 200/30, about 6.67 seconds, going from y 7.5
				// to -7.5.
				AnimationClip scroll = C("SCROLL shopa", L).Curve("", "localPosition.y", 0, 7.5f, L, -7.5f);
				foreach (string axis in new[] { "x", "y", "z" })
					scroll.Curve("", "localScale." + axis, 0, 0.001f, 0.28f * L, 0.001f, 0.3f * L, 1, 0.65f * L, 1, 0.67f * L, 0.001f, L, 0.001f);
				red.A(scroll);
				red.Add<ShopKartica>();
				for (int k = 1; k <= 3; k++)
				{
					GameObject predmet = B("Predmet za kupovinu" + k, red, -2.5f + 2.5f * (k - 1), 0, -1, 2, 1.8f);
					O("ItemHolder", predmet).A(C("Kupljen item"));
					GameObject buy = O("BUY holder", predmet, 0, -0.6f, -0.3f);
					buy.A(C("Buy izlazi", 0.3f).Pop());
					T("Cena", buy);
					T("Text", O("BUY ?", buy, 0, 0.4f));
					buy.Hidden();
					predmet.Add<ShopItemCirkon>();
					predmet.Add<ShopItemJewel>();
					predmet.Add<ShopItemLak>();
					predmet.Add<ShopItemStiker>();
					predmet.Add<ShopItemPatern>();
				}
			}
			return maska;
		}

		/// <summary>The zoom, copy, sticker and ring commands, and the step buttons.</summary>
		static void Komande(InterfejsAnimacije ia)
		{
			GameObject komande = O("Zoom komande", null, X, -2, 30);
			// One clip instance is shared by all six commands, each started shrunk by Komanda.
			AnimationClip edit = C("Edit izlazi", 0.3f).Pop().Ends();
			// Add returns the component, so .gameObject leads back to the object for the field.
			ia.handComand = Komanda("Hand", komande, -4.5f, edit).Add<AnimHand>().gameObject;
			Komanda("HandRight", komande, 4, edit).Add<AnimHand>();
			Komanda("Reset", komande, -3.3f, edit).Add<AnimReset>();
			Komanda("Undo", komande, 555.65894f, edit).Add<AnimUndo>();
			// Copy stands at Hand's x and ResetAll at Reset's, all at y -2.3.
			ia.copyComand = Komanda("Copy", komande, -4.5f, edit).Add<AnimCopy>().gameObject;
			Komanda("ResetAll", komande, -3.3f, edit).Add<AnimResetAll>();
			B("Copy paste", komande, -2.1f, -2.3f, 0, 0.9f, 0.9f);

			GameObject copy = O("Copy holder", null, X, 0, 28);
			foreach (string s in new[] { "Textura Dugmici_38", "Textura Dugmici_39" })
			{
				SpriteRenderer sr = O(s, copy).Add<SpriteRenderer>();
				sr.sprite = new Sprite { name = s };
				sr.enabled = false;
			}
			GameObject dugmici = O("Copy dugmici", copy);
			for (int i = 1; i <= 5; i++)
			{
				GameObject d = B("Copy dugme_" + i, dugmici, -4 + 2 * (i - 1), 1, 0, 1, 1);
				d.Add<LineRenderer>().enabled = false;
				d.A(C("CopyPaste in", 0.3f).Pop(), C("Idle copy", 1));
				d.Add<CopyDugme>();
				d.Hidden();
			}

			GameObject prsti = O("HolderJewelComand", null, -563.341f, 0.9492151f, 0);
			for (int k = 0; k < 4; k++)
			{
				// Four finger buttons at x -3, -1, 1 and 3, as many as the rings Saka makes.
				GameObject d = B("Dugme da bira prst_" + k, prsti, -3 + 2 * k, -2, 20, 1, 1);
				d.A(C("Bira prst", 0.3f).Event(0.3f, "EndEvent"), C("bira prst idle", 1));
				d.Add<AnimPrstenComand>();
			}
			B("JewelRemove", O("JewelEditComandHolder", null, -667, 0, 12), 0.8f, 0.8f, 0, 0.7f, 0.7f);
			GameObject stiker = O("StikerComandHolder", null, -667, 0, 20);
			B("StikerRotation", stiker, -0.9f, 0.9f, 0, 0.6f, 0.6f);
			B("StikerZoom", stiker, 0.9f, 0.9f, 0, 0.6f, 0.6f);
			B("StikerCopy", stiker, -0.9f, -0.9f, 0, 0.6f, 0.6f);
			B("StikerRemove", stiker, 0.9f, -0.9f, 0, 0.6f, 0.6f);

			// Previous and Next are each made twice, with the same name and place, and both
			// Previous objects start inactive; a tap by name presses the box centre, where the
			// raycast decides which of a pair is hit.
			ia.previous = B("Previous", null, X - 6.5f, -4.3f, 30, 1.6f, 0.9f);
			ia.previousMain = B("Previous", null, X - 6.5f, -4.3f, 30, 1.6f, 0.9f);
			ia.next = B("Next", null, X + 6.5f, -4.3f, 30, 1.6f, 0.9f);
			ia.nextMain = B("Next", null, X + 6.5f, -4.3f, 30, 1.6f, 0.9f);
			ia.previous.SetActive(false);
			ia.previousMain.SetActive(false);
		}

		static GameObject Komanda(string name, GameObject parent, float x, AnimationClip edit)
		{
			GameObject k = B(name, parent, x, -2.3f, 0, 0.9f, 0.9f);
			k.A(edit);
			k.Hidden();
			return k;
		}

		/// <summary>The photo step: the photo button, poses and backgrounds, the flash, the share panel and its keyboard text.</summary>
		static void Photo(InterfejsAnimacije ia)
		{
			ia.photoMeni = O("Photo meni", null, -150, 0, 30);
			// The photo menu slides from x -150 to X, 17 to the left.
			ia.photoMeni.A(C("Izlazi photo dugme").Move("", "x", -150, X).Ends());
			ia.photoMeni.Add<AnimPhotoMeni>();
			B("PHOTO", ia.photoMeni, 5, 0, 0, 1.5f, 1.5f);

			ia.pozePozadine = O("Poze i pozadine", null, -190, 0, 30);
			AnimationClip poze = C("Poze izlaze", 0.3f).Ends("StartEventPoze", "EndEventPoze");
			AnimationClip pozadine = C("Pozadine izlaze", 0.3f).Ends("StartEventPozadine", "EndEventPozadine");
			B("POZE", ia.pozePozadine, -6, 3.5f, 0, 1.4f, 0.8f);
			B("POZADINE", ia.pozePozadine, -6, 2.5f, 0, 1.4f, 0.8f);
			for (int k = 1; k <= 4; k++)
			{
				// Poses and backgrounds share four spots, y 3.5, 2.6, 1.7 and 0.8, all starting
				// shrunk.
				B("Poza" + k, ia.pozePozadine, -4.5f, 3.5f - 0.9f * (k - 1), 0, 1.2f, 0.8f).Hidden();
				B("pozadina" + k, ia.pozePozadine, -4.5f, 3.5f - 0.9f * (k - 1), 0, 1.2f, 0.8f).Hidden();
				poze.Pop("Poza" + k);
				pozadine.Pop("pozadina" + k);
			}
			ia.pozePozadine.A(C("Izlazi interfejs za background").Move("", "x", -190, X), poze, pozadine);
			ia.pozePozadine.Add<AnimPozePozadine>();

			O("Blic", null, X, 0, 3).A(C("Blic", 0.2f));
			GameObject.Find("Blic").Add<Blic>();
			O("WatherMark", null, X, -4, 4).Add<SpriteRenderer>().enabled = false;

			// The share panel starts near y 27.7, outside the interface camera's view, its
			// renderer off until Dolazi share shows it.
			GameObject share = O("PHOTO MODE SHARE", null, -166.6672f, 27.7056f, 8.738018f);
			share.Add<MeshRenderer>().enabled = false;
			share.Add<BoxCollider>().size = new Vector3(8, 6, 0.2f);
			share.A(C("Dolazi share", 0.3f).Shows(""), C("Odlazi share", 0.3f).Hides("").Event(0.3f, "EndEvent"));
			Animator animator = share.Add<Animator>();
			// The transitions tie Flag value 1 to Dolazi share and 2 to Odlazi share.
			animator.AddTransition("Flag", 1, "Dolazi share");
			animator.AddTransition("Flag", 2, "Odlazi share");
			share.Add<AnimPhotoModeShare>();
			O("Slika", O("Photo_0", share, 0, 0.8f, -0.1f)).Add<MeshRenderer>();
			for (int k = 1; k <= 3; k++)
				B("share" + k, share, -2.5f + 2.5f * (k - 1), -2, -0.2f, 2, 1);

			GameObject editor = B("TextEditor", null, -161.1551f, 33.38693f, 5.699476f, 6, 2);
			T("New Text", editor);
		}

		/// <summary>A screen-wide see-through mask that the scripts fade in and out.</summary>
		static GameObject Maska(string name, GameObject parent, float x, float y, float z)
		{
			GameObject maska = O(name, parent, x, y, z);
			// The 16 by 11 box is larger than the 10-unit-high view and the colour has alpha 0, so
			// the mask is unseen, yet its collider still takes the first raycast hit on layer 0
			// when nothing on that layer lies in front of it.
			maska.Add<BoxCollider>().size = new Vector3(16, 11, 0.2f);
			maska.Add<MeshRenderer>().material.color = new Color(0, 0, 0, 0);
			return maska;
		}

		/// <summary>The coins holder on the left and its mask.</summary>
		static void InApp()
		{
			B("Money", null, X + 6.5f, 4.3f, 30, 1, 0.8f);
			Maska("MaskaInAppInterface", null, X, 0, 12);
			GameObject holder = O("IN App Holder levi", null, -185, 0, 10);
			// The holder slides from x -185, 18 left of X, to X.
			holder.A(C("In app levi").Move("", "x", -185, X).Ends());
			string[] dugmad = { "Invite", "Share", "Log in", "Visit", "Download", "Watch video" };
			for (int i = 0; i < dugmad.Length; i++)
				B(dugmad[i], holder, -2.5f + 2.5f * (i % 3), i < 3 ? 1.5f : -1.5f, 0, 2, 1);
			holder.Add<InAppLogic>();
		}
	}
}
