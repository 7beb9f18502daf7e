using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VALROVIA.Store;
using Xunit;
using static MenusHelp;
using static TestKit;

// Market intro without an account, parent gate, parents' corner and store.
public class MarketTests
{
	// The hold gate as its prefab holds it: a panel to hold (collider, renderer, touchable), in front.
	public static AgeGatePopUp HoldGate()
	{
		GameObject gate = Go("AgeGate", null, new Vector3(0, 0, -1));
		gate.SetActive(false);
		gate.AddComponent<BoxCollider>().size = new Vector3(6, 6, 0.1f);
		gate.AddComponent<MeshRenderer>();
		AgeGatePopUp popup = gate.AddComponent<AgeGatePopUp>();
		SetField(popup, "m_Tch", gate.AddComponent<Touchable>());
		gate.SetActive(true);
		return popup;
	}

	// The number gate: X and Y labels, the root and quad it shows, nine number buttons (1..9) and a
	// close button under the root.
	static AgeGatePopUpNum NumberGate()
	{
		GameObject go = Go("AgeGateNum");
		go.SetActive(false);
		AgeGatePopUpNum gate = go.AddComponent<AgeGatePopUpNum>();
		GameObject root = Go("Root", go);
		SetField(gate, "m_Root", root);
		SetField(gate, "m_Quad", Go("Quad", go));
		foreach (string f in new[] { "m_Tilte", "m_Content", "m_X", "m_Y" }) SetField(gate, f, Go(f, root).AddComponent<TextMesh>());
		SetField(gate, "m_CamSync", go.AddComponent<CamOrthoSync>());
		List<BT_AgeGateNum> buttons = new List<BT_AgeGateNum>();
		for (int v = 1; v <= 9; v++)
		{
			int value = v;
			buttons.Add(Place<BT_AgeGateNum>("Num" + v, new Vector3(v - 5, 0, 0), b => { SetField(b, "m_AgeGate", gate); SetField(b, "m_Value", value); }, root));
		}
		SetField(gate, "m_LBT", buttons);
		Place<BT_CloseAgeGateNum>("Close", new Vector3(0, 3, 0), b => SetField(b, "m_AgeGate", gate), root);
		go.SetActive(true);
		return gate;
	}

	static readonly List<string> Names = new List<string> { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };

	static int Asked(AgeGatePopUpNum gate, string field)
	{
		return Names.IndexOf(GameObject.Find(field).GetComponent<TextMesh>().text) + 1;
	}

	// A tap on a number button, then the time its bounce takes before it answers.
	static void TapNum(int v)
	{
		Tap(GameObject.Find("Num" + v));
		EngineHost.RunSeconds(0.6f);
	}

	[Fact]
	public void ParentGate()
	{
		Boot();
		MainCamera();
		int opened = 0;

		// The hold gate: a 2 s hold and release closes it unopened; a full hold opens once.
		AgeGatePopUp hold = HoldGate();
		AgeGateLocker locker = Place<AgeGateLocker>("Locker", new Vector3(0, 4.2f, 2), l => l.m_AgeGate = hold);
		GameObject zone = hold.gameObject;
		hold.Open(() => opened++, "Test");
		Press(zone);
		EngineHost.RunSeconds(2f);
		MouseUp();
		EngineHost.RunSeconds(3f);
		Assert.Equal(0, opened);
		Assert.False(hold.IsOpened);
		hold.Open(() => opened++, "Test");
		EngineHost.Frame();
		Assert.True(hold.GetComponent<Collider>().enabled);
		Press(zone);
		EngineHost.RunSeconds(3.1f);
		Assert.Equal(1, opened);
		Assert.False(hold.IsOpened);
		EngineHost.RunSeconds(4f);
		MouseUp();
		Assert.Equal(1, opened);

		// The locker beside it: enabled only while the gate is open, a tap on it shuts the gate.
		EngineHost.Frame();
		Assert.False(locker.GetComponent<Collider>().enabled);
		hold.Open(() => opened++, "Test");
		EngineHost.Frame();
		Assert.True(locker.GetComponent<Collider>().enabled);
		Tap(locker.gameObject);
		Assert.False(hold.IsOpened);
		Press(zone);
		EngineHost.RunSeconds(3.5f);
		MouseUp();
		Assert.Equal(1, opened);
		Object.Destroy(hold.gameObject);
		Object.Destroy(locker.gameObject);

		// The number gate: the two numbers asked for, tapped in order, open it.
		AgeGatePopUpNum num = NumberGate();
		EngineHost.Frame();
		num.Open(() => opened++, "Test");
		EngineHost.RunSeconds(1f);
		int x = Asked(num, "m_X"), y = Asked(num, "m_Y");
		Assert.NotEqual(x, y);
		Assert.True(x >= 1 && y >= 1);
		TapNum(x);
		TapNum(y);
		Assert.Equal(2, opened);
		Assert.False(num.IsOpened);
		Assert.False(GameObject.Find("AgeGateNum").transform.Find("Root").gameObject.activeSelf);

		// In the wrong order it stays shut and asks again; the close button and Escape shut it.
		num.Open(() => opened++, "Test");
		EngineHost.RunSeconds(1f);
		x = Asked(num, "m_X");
		y = Asked(num, "m_Y");
		TapNum(y);
		TapNum(x);
		Assert.Equal(2, opened);
		Assert.True(num.IsOpened);
		Tap(GameObject.Find("Close"));
		Assert.False(num.IsOpened);
		num.Open(() => opened++, "Test");
		EngineHost.RunSeconds(1f);
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Frame();
		Input.SetKey(KeyCode.Escape, false);
		EngineHost.Frame();
		Assert.False(num.IsOpened);
		Assert.Equal(2, opened);
		NoErrors();
	}

	static ErrorMessageBox ErrorBox(GameObject parent)
	{
		GameObject go = Go("Error", parent);
		go.SetActive(false);
		ErrorMessageBox box = go.AddComponent<ErrorMessageBox>();
		SetField(box, "m_Root", Go("ErrorRoot", go));
		SetField(box, "m_Text", Go("ErrorText", go).AddComponent<TextMesh>());
		go.SetActive(true);
		return box;
	}

	static GameObject Panel(string name)
	{
		GameObject go = Go(name);
		go.SetActive(false);
		return go;
	}

	// A button placed inactive in a panel (as the scene holds it), fields set, then the panel's own state kept.
	static T Button<T>(string name, GameObject panel, Vector3 pos, System.Action<T> fields = null) where T : Touchable
	{
		bool on = panel.activeSelf;
		panel.SetActive(false);
		T b = Place<T>(name, pos, fields, panel);
		b.gameObject.AddComponent<MeshRenderer>();
		panel.SetActive(on);
		return b;
	}

	// The market scene: the play button, the hold gate, the profile panel (name, year panel), the
	// e-mail panel (account proposal, skip with its confirmation, e-mail form), the login panel.
	static void MarketScene()
	{
		MainCamera();
		Go("InitPanel").AddComponent<InitPanel>();
		AgeGatePopUp gate = HoldGate();
		GameObject mgrGo = Go("MenuMarketMgr");
		mgrGo.SetActive(false);
		MenuMarketMgr mm = mgrGo.AddComponent<MenuMarketMgr>();
		SetField(mm, "m_AgeGate", gate);
		foreach (string f in new[] { "m_PanelProposeAccount", "m_PanelLogin", "m_PanelCreate", "m_PanelCreateConfirm", "m_PanelSlotInit", "m_PanelLoginPro", "m_ProAssets", "m_Internet" })
			SetField(mm, f, Panel(f));
		mm.m_PlayButton = Button<BTIM_IntroStartGame>("Play", Go("PlayRoot"), new Vector3(0, -4, 0)).gameObject;

		// The profile panel with its year panel.
		GameObject slot = mm.m_PanelSlotInit;
		InputField name = Go("Name", slot).AddComponent<InputField>();
		GameObject year = Go("YearPanel", slot);
		Pn_ModifProfil profile = Place<Pn_ModifProfil>("ModifProfil", Vector3.zero, p => { SetField(p, "m_TextName", name); SetField(p, "m_TextYear", Go("Year", slot).AddComponent<TextMesh>()); }, slot, false);
		Button<BTIM_CloseYearPannel>("CloseYear", year, new Vector3(-3, 4, 0), b => b.m_YearPannel = year);
		GameObject okRender = Go("OkRender", slot);
		okRender.AddComponent<MeshRenderer>();
		Button<BTIM_OKProfile>("OkProfile", profile.gameObject, new Vector3(3, -4, 0), b => { b.gameObject.AddComponent<Animator>(); SetField(b, "m_InputName", name); SetField(b, "m_Render", okRender); SetField(b, "m_Error", ErrorBox(slot)); });

		// The e-mail panel.
		GameObject create = mm.m_PanelCreate;
		GameObject confirm = Go("ConfirmSkip", create);
		ErrorMessageBox error = ErrorBox(create);
		Button<BTIM_SkipAccountNo>("SkipNo", confirm, new Vector3(-2, 2, 0), b => b.m_ErrorMessage = error);
		Button<BTIM_SkipAccountYes>("SkipYes", confirm, new Vector3(2, 2, 0));
		confirm.SetActive(false);
		Button<BTIM_SkipAccountOpen>("SkipOpen", create, new Vector3(3, 4, 0), b => SetField(b, "m_ConfirmationWindow", confirm));
		TextMesh proposeText = Go("ProposeText", create).AddComponent<TextMesh>();
		Place<IM_SetProposeAccountText>("Propose", Vector3.zero, t => SetField(t, "m_TextPanel", proposeText), create, false);
		InputField mail = Go("Mail", create).AddComponent<InputField>();
		GameObject eulaTick = Go("Tick", create);
		eulaTick.SetActive(false);
		GameObject enterMail = Go("EnterMail", create);
		enterMail.AddComponent<Animator>();
		GameObject createProfile = Go("CreateProfile", create);
		createProfile.SetActive(false);
		BT_Eula_CheckBox eula = Place<BT_Eula_CheckBox>("Eula", new Vector3(-3, -2, 0), e => e.m_CheckedPicture = eulaTick, create);
		Button<BTIM_OKMail>("OkMail", create, new Vector3(3, -2, 0), b =>
		{
			b.gameObject.AddComponent<Animator>();
			SetField(b, "m_EnterEmail", enterMail);
			SetField(b, "m_CreateProfil", createProfile);
			b.m_IFieldEMail = mail;
			b.m_IFieldPass = Go("Pass", create).AddComponent<InputField>();
			b.m_IFieldConfPass = Go("Pass2", create).AddComponent<InputField>();
			b.m_eula = eula;
		});
		InputField login = Go("LoginMail", mm.m_PanelLogin).AddComponent<InputField>();
		Button<BT_AlreadyHaveAnAccount>("HaveAccount", create, new Vector3(-3, -4, 0), b => { SetField(b, "m_CreateAccountText", mail); SetField(b, "m_LogginText", login); });
		Button<BT_CreateAccount>("CreateAccount", mm.m_PanelLogin, new Vector3(-3, -4, 0), b => { b.m_Login = mm.m_PanelLogin; b.m_Create = create; });

		// Account proposal and skip buttons of the intro page.
		GameObject page = Go("Page");
		Button<BT_ProposeAccount>("ProposeAccount", page, new Vector3(-1.5f, -4.5f, 0), b => b.m_AgeGate = gate);
		Button<BT_SkipAccountNow>("SkipNow", page, new Vector3(1.5f, -4.5f, 0));
		mgrGo.SetActive(true);
	}

	static void Hold(AgeGatePopUp gate)
	{
		Press(gate.gameObject);
		EngineHost.RunSeconds(3.2f);
		MouseUp();
	}

	static MenuMarketMgr Market { get { return MenuMarketMgr.Instance; } }

	[Fact]
	public void MarketIntroWithoutAnAccount()
	{
		GameMgr mgr = Boot();
		Scenes("ScIntroPuzzle");
		EngineHost.RegisterScene("ScIntroMarket", MarketScene);
		MainCamera();
		Text info = null;
		ScIntroScenario intro = Place<ScIntroScenario>("ScIntroScenario", Vector3.zero, i => SetField(i, "m_TextInfo", info = Go("Info").AddComponent<Text>()), null, false);
		EngineHost.Frame();
		Assert.Equal("CurrentPlayer : Player1", info.text);

		// First opening: on to the market, where Play goes through the parent gate to the profile panel.
		intro.StartGame(true);
		WaitScene("ScIntroMarket");
		Assert.True(mgr.m_AppInfoMgr.m_FirstOpeningOnThisDevice);
		Assert.Equal("", mgr.m_AppInfoMgr.m_MailOfParent);
		Assert.True(Market.m_NeedToCreateSlot);
		Tap(GameObject.Find("Play"));
		Assert.True(AgeGatePopUp.Instance.IsOpened);
		Assert.False(Market.m_PanelSlotInit.activeSelf);
		Hold(AgeGatePopUp.Instance);
		Assert.True(Market.m_PanelSlotInit.activeSelf);

		// The profile: an age picked in the year panel, which closes, then a name and OK.
		Pn_ModifProfil profile = Object.FindObjectOfType<Pn_ModifProfil>();
		profile.SetYear(6);
		Tap(GameObject.Find("CloseYear"));
		Assert.False(GameObject.Find("YearPanel") != null);
		Tap(GameObject.Find("OkProfile"));
		Assert.True(Market.m_PanelSlotInit.activeSelf);
		GameObject.Find("Name").GetComponent<InputField>().text = "Zoe";
		EngineHost.Frame();
		Tap(GameObject.Find("OkProfile"));
		Assert.Equal("Zoe", mgr.m_SlotMgr.CurrentSlot_GetPlayerName());
		Assert.True(mgr.m_SlotMgr.CurrentSlot_IsOpen());
		Assert.Equal(System.DateTime.Now.Year - 6, mgr.m_SlotMgr.CurrentSlot_GetPlayerBirthYear());

		// The account is proposed (for Zoe); skipping asks first, "yes" keeps the proposal, "no"
		// goes to the game.
		Assert.True(Market.m_PanelCreate.activeSelf);
		Assert.Contains(">Zoe<", GameObject.Find("ProposeText").GetComponent<TextMesh>().text);
		Tap(GameObject.Find("SkipOpen"));
		Assert.True(GameObject.Find("ConfirmSkip") != null);
		Tap(GameObject.Find("SkipYes"));
		Assert.True(GameObject.Find("ConfirmSkip") == null);
		Assert.True(Market.m_PanelCreate.activeSelf);
		Tap(GameObject.Find("SkipOpen"));
		Tap(GameObject.Find("SkipNo"));
		WaitScene("ScIntroPuzzle");
		Assert.Equal("", mgr.m_AppInfoMgr.CurrentUserID);
		NoErrors();
	}

	[Fact]
	public void AccountProposalButtonsAndLogOut()
	{
		GameMgr mgr = Boot();
		mgr.m_SlotMgr.CurrentSlot_SetOpen(true);
		Scenes("ScIntroPuzzle");
		EngineHost.RegisterScene("ScIntroMarket", MarketScene);
		MainCamera();
		Place<ScIntroScenario>("ScIntroScenario", Vector3.zero, i => SetField(i, "m_TextInfo", Go("Info").AddComponent<Text>()), null, false).StartGame(false);
		WaitScene("ScIntroMarket");
		Assert.Equal("parent@studio.example", mgr.m_AppInfoMgr.m_MailOfParent);
		Assert.False(Market.m_NeedToCreateSlot);

		// The proposal behind the gate; the e-mail form needs the terms ticked and matching passwords.
		Tap(GameObject.Find("ProposeAccount"));
		Assert.False(Market.m_PanelCreate.activeSelf);
		Hold(AgeGatePopUp.Instance);
		Assert.True(Market.m_PanelCreate.activeSelf);
		GameObject.Find("Mail").GetComponent<InputField>().text = "p@example.org";
		Tap(GameObject.Find("OkMail"));
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("", Market.m_InputedEmail);
		Tap(GameObject.Find("Eula"));
		Tap(GameObject.Find("OkMail"));
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("p@example.org", Market.m_InputedEmail);
		Assert.True(GameObject.Find("CreateProfile") != null);
		Assert.True(GameObject.Find("EnterMail").GetComponent<Animator>().GetBool("Cacher"));

		// Already an account: the login panel with the address carried over; back to creating one.
		Tap(GameObject.Find("HaveAccount"));
		Assert.True(Market.m_PanelLogin.activeSelf);
		Assert.Equal("p@example.org", GameObject.Find("LoginMail").GetComponent<InputField>().text);
		Tap(GameObject.Find("CreateAccount"));
		Assert.False(Market.m_PanelLogin.activeSelf);
		Assert.True(Market.m_PanelCreate.activeSelf);

		// Skip the account now: on to the game.
		Market.m_PanelCreate.SetActive(false);
		Tap(GameObject.Find("SkipNow"));
		WaitScene("ScIntroPuzzle");

		// Log out: the user and everything stored go, and the market opens again.
		mgr.m_AppInfoMgr.SetCurrentUserID("uid-9");
		Place<BT_Unlog>("Unlog", new Vector3(0, 0, 0));
		Tap(GameObject.Find("Unlog"));
		WaitScene("ScIntroMarket");
		Assert.Equal("", mgr.m_AppInfoMgr.CurrentUserID);
		Assert.False(mgr.m_DataStorer.HasKey("AppInfos/CurrentUserID"));
		Assert.True(Market.m_PanelCreate.activeSelf == false && Market.m_PlayButton.activeSelf);
		NoErrors();
	}

	// The parents' corner: an open button, the zone with two tabs and their pages, the close button,
	// the rate button; the second page holds the offers carousel (three offers, the first with a buy
	// button for another app behind the gate), its arrows and drag zone.
	static AddPannel ParentsCorner(AgeGatePopUp gate, AppConfig other)
	{
		Screen.SetResolution(768, 1024, true);
		GameObject zone = Go("ParentsZone");
		zone.SetActive(false);
		Place<BT_OpenPanel>("OpenParents", new Vector3(0, -4.5f, 0), b => b.m_Panel = zone);
		Pn_ParentZone pz = zone.AddComponent<Pn_ParentZone>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject page = Go("Onglet" + i, zone);
			page.SetActive(i == 1);
			BT_OngletParentCorner tab = Button<BT_OngletParentCorner>("bouton" + i, zone, new Vector3(2 * i - 5, 4, 0), t => { t.gameObject.AddComponent<Animator>(); t.m_Page = page; });
			pz.m_lBT.Add(tab);
		}
		GameObject help = Go("Help", zone.transform.Find("Onglet1").gameObject);
		Place<BT_CloseParent>("CloseHelp", new Vector3(0, -2, 0), null, help);
		GameObject hidden = Go("HiddenByBuyPage", zone);
		Place<BT_EnablerSwitcher>("Switcher", new Vector3(0, 0, 5), e => e.m_LGo.Add(hidden), zone, false);
		Place<BT_CloseGameObject>("Close", new Vector3(3, 4, 0), c => c.m_ToClose = zone, zone);
		Button<BT_RateApp>("Rate", zone, new Vector3(1, 4, 0));
		GameObject store = zone.transform.Find("Onglet2").gameObject;
		GameObject root = Go("Carousel", store);
		root.SetActive(false);
		List<BT_AddPannel> offers = new List<BT_AddPannel>();
		for (int i = 0; i < 3; i++)
		{
			BT_AddPannel offer = Go("Offer" + i, root).AddComponent<BT_AddPannel>();
			offer.m_Root = Go("Root", offer.gameObject);
			offer.m_Root.AddComponent<SpriteRenderer>();
			offers.Add(offer);
		}
		Place<BT_BuyApp>("Buy", Vector3.zero, b => { b.m_AppConf = other; b.m_AgaGate = gate; }, offers[0].gameObject);
		AddPannel carousel = root.AddComponent<AddPannel>();
		carousel.m_LBtAdd = offers;
		carousel.m_LBtAddLeft = new List<BT_AddPannel>();
		carousel.m_LBtAddRight = new List<BT_AddPannel>();
		SetField(carousel, "m_Center", Go("Center", root, Vector3.zero));
		SetField(carousel, "m_Left", Go("Left", root, new Vector3(-2, 1, 1)));
		SetField(carousel, "m_Right", Go("Right", root, new Vector3(2, 1, 1)));
		for (int sens = -1; sens <= 1; sens += 2)
		{
			int d = sens;
			SetField(carousel, sens < 0 ? "m_BTLeft" : "m_BTRight", Place<BT_AddNextPrec>("Arrow" + sens, new Vector3(3 * sens, -3, 0), a => { a.m_Ctrl = carousel; a.m_Sens = d; }, root).gameObject);
		}
		Touchable dragZone = Place<Touchable>("DragZone", new Vector3(0, -1, 3), null, root);
		dragZone.GetComponent<BoxCollider>().size = new Vector3(5, 3, 0.1f);
		Place<AddPanel_Drag>("Drag", Vector3.zero, d => { d.m_Tch = dragZone; d.m_Ctrl = carousel; d.m_Sens = 1; }, root, false);
		root.SetActive(true);
		return carousel;
	}

	static string Centre(AddPannel c) { EngineHost.RunSeconds(0.5f); return c.m_Current.name; }

	[Fact]
	public void ParentsCornerAndStore()
	{
		GameMgr mgr = Boot();
		EngineHost.Platform = RuntimePlatform.OSXPlayer;
		MainCamera();
		AgeGatePopUp gate = HoldGate();
		AppConfig other = ScriptableObject.CreateInstance<AppConfig>();
		other.m_AppName = "OtherApp";
		other.m_AppIdOSX = "123";
		AddPannel carousel = ParentsCorner(gate, other);
		GameObject zone = GameObject.Find("OpenParents").GetComponent<BT_OpenPanel>().m_Panel;
		EngineHost.Frame();

		// Opened, the second tab shows the store page (buy mode). Its offers: tapped arrows step to
		// the next and previous offer, the end stays put; drags up and down step too.
		Tap(GameObject.Find("OpenParents"));
		Tap(GameObject.Find("bouton2"));
		Assert.True(GameObject.Find("Onglet1") == null);
		Assert.True(GameObject.Find("bouton2").GetComponent<Animator>().GetBool("Active"));
		Assert.True(BT_CloseGameObject.Instance.BuyMode);
		Assert.Equal("Offer0", carousel.m_Current.name);
		Tap(GameObject.Find("Arrow1"));
		Assert.Equal("Offer1", Centre(carousel));
		Tap(GameObject.Find("Arrow1"));
		Assert.Equal("Offer2", Centre(carousel));
		Assert.Equal(new[] { "Offer1", "Offer0" }, carousel.m_LBtAddLeft.ConvertAll(b => b.name));
		Tap(GameObject.Find("Arrow1"));
		Assert.Equal("Offer2", Centre(carousel));
		Tap(GameObject.Find("Arrow-1"));
		Assert.Equal("Offer1", Centre(carousel));
		Press(GameObject.Find("DragZone"));
		Drag(-100);
		MouseUp();
		Assert.Equal("Offer0", Centre(carousel));
		Assert.Equal(new Vector3(0, 0, 0), carousel.m_Current.transform.position);
		Press(GameObject.Find("Arrow1"));
		Drag(100);
		MouseUp();
		Assert.Equal("Offer1", Centre(carousel));
		Tap(GameObject.Find("Arrow-1"));
		Assert.Equal("Offer0", Centre(carousel));

		// Buying the other app: the gate first, then its store page; rating opens this app's page.
		Assert.Null(EngineHost.LastOpenedUrl);
		Tap(GameObject.Find("Buy"));
		Assert.True(gate.IsOpened);
		Assert.Null(EngineHost.LastOpenedUrl);
		Press(gate.gameObject);
		EngineHost.RunSeconds(3.2f);
		MouseUp();
		Assert.StartsWith("macappstore://", EngineHost.LastOpenedUrl);
		Assert.EndsWith("/app/id123", EngineHost.LastOpenedUrl);
		Tap(GameObject.Find("Rate"));
		Assert.EndsWith("/app/id" + mgr.m_AppConfService.GetAppConfig().GetAppIdOSX(), EngineHost.LastOpenedUrl);

		// Close goes back to tab 1 (out of buy mode); its help popup closes; then the corner closes.
		Tap(GameObject.Find("Close"));
		Assert.True(GameObject.Find("Onglet1") != null);
		Assert.True(GameObject.Find("Onglet2") == null);
		Assert.False(GameObject.Find("bouton2").GetComponent<Animator>().GetBool("Active"));
		Assert.True(GameObject.Find("HiddenByBuyPage") != null);
		Tap(GameObject.Find("CloseHelp"));
		Assert.True(GameObject.Find("Help") == null);
		Tap(GameObject.Find("Close"));
		Assert.False(zone.activeSelf);

		// A link button opens its address; the Facebook stand-in is initialised once, the app
		// activated on each scene's start.
		OpenURL link = Place<OpenURL>("Link", new Vector3(-1.5f, -4.5f, 0));
		Tap(link.gameObject);
		Assert.Equal(link.m_URL, EngineHost.LastOpenedUrl);
		int activations = Facebook.Unity.FB.ActivateAppCount;
		Go("FB1").AddComponent<VALROVIA.FacebookSDKIntegration>();
		Go("FB2").AddComponent<VALROVIA.FacebookSDKIntegration>();
		Assert.True(Facebook.Unity.FB.IsInitialized);
		Assert.Equal(activations + 2, Facebook.Unity.FB.ActivateAppCount);
		NoErrors();
	}

	// On a platform without a store the buy button hides its offer and rating opens nothing.
	[Fact]
	public void NoStoreNoBuyOffer()
	{
		GameMgr mgr = Boot();
		MainCamera();
		AppConfig other = ScriptableObject.CreateInstance<AppConfig>();
		other.m_AppIdOSX = "123";
		Assert.False(mgr.m_RateApp.CanBuyApp(other));
		AddPannel carousel = ParentsCorner(HoldGate(), other);
		EngineHost.Frame();
		Tap(GameObject.Find("OpenParents"));
		Tap(GameObject.Find("bouton2"));
		Assert.False(carousel.m_LBtAdd.Find(b => b.name == "Offer0").gameObject.activeSelf);
		Tap(GameObject.Find("Rate"));
		Assert.Null(EngineHost.LastOpenedUrl);
		NoErrors();
	}
}
