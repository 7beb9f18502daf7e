using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static ServerTestKit;

// The jobs that talk to the game's server (the stand-in in stubs/Server) and to the FTP hosts.
public class ServerJobTests
{
	// The market menu of the account screens, its panels as the scene holds them; the one given stays open.
	static MenuMarketMgr Menu(out GameObject login, out GameObject create)
	{
		GameObject root = Go("MenuMarket");
		GameObject l = Go("PanelLogin", root, default(Vector3), false), c = Go("PanelCreate", root, default(Vector3), false);
		MenuMarketMgr menu = Place<MenuMarketMgr>(root, m =>
		{
			m.m_PanelLogin = l;
			m.m_PanelCreate = c;
			m.m_PanelProposeAccount = Go("PanelPropose", root, default(Vector3), false);
			m.m_PanelCreateConfirm = Go("PanelCreateConfirm", root, default(Vector3), false);
			m.m_PanelSlotInit = Go("PanelSlotInit", root, default(Vector3), false);
			m.m_PanelLoginPro = Go("PanelLoginPro", root, default(Vector3), false);
			m.m_PlayButton = Go("Play", root, default(Vector3), false);
			m.m_ProAssets = Go("ProAssets", root, default(Vector3), false);
			m.m_Internet = Go("Internet", root, default(Vector3), false);
		});
		login = l;
		create = c;
		return menu;
	}

	static ErrorMessageBox ErrorBox(GameObject parent)
	{
		GameObject go = Go("ErrorBox", parent);
		GameObject text = Go("Text", go);
		return Place<ErrorMessageBox>(go, e => { Field(e, "m_Root", go); Field(e, "m_Text", text.AddComponent<TextMesh>()); });
	}

	static Spinner Spin(GameObject parent)
	{
		GameObject go = Go("Spinner", parent);
		return Place<Spinner>(go, s => { Field(s, "m_BackGround", Go("Back", go, default(Vector3), false)); Field(s, "m_Spinner", Go("Wheel", go, default(Vector3), false)); });
	}

	static InputField Input(string name, GameObject parent)
	{
		return Go(name, parent).AddComponent<InputField>();
	}

	static string Shown(ErrorMessageBox box)
	{
		return ((TextMesh)typeof(ErrorMessageBox).GetField("m_Text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box)).text;
	}

	[Fact]
	public void J12_LogIn_WithTypedEmailAndPassword()
	{
		using (var kit = new ServerTestKit())
		{
			kit.Server.AddAccount("parent@example.com", "secret1");
			GameMgr mgr = kit.Boot();
			Camera();
			RegisterLoading("ScIntroPuzzle");
			GameObject loginPanel, createPanel;
			MenuMarketMgr menu = Menu(out loginPanel, out createPanel);
			GameObject form = Go("AccountLogin", loginPanel);
			InputField email = Input("Email", form), pass = Input("Password", form);
			Place<Pn_AccountLogin>(form, p => { p.m_TextName = email; p.m_TextPass = pass; });
			ErrorMessageBox box = ErrorBox(form);
			Spinner spin = Spin(form);
			BTIM_Login button = Place<BTIM_Login>(Button("Login", form, Vector3.zero), b =>
			{
				b.m_Email = email; b.m_PassWord = pass; b.m_ErrorMessage = box; b.m_Spin = spin;
				Field(b, "m_Render", Button("Render", b.gameObject, Vector3.zero));
			});
			EngineHost.RunFrames(2);
			menu.OpenLogin();
			EngineHost.Frame();

			// Empty fields: the button is greyed and says so, no request.
			Click(Vector3.zero);
			Assert.Equal(TextMgr.Get("ErrorMessage.EmailOrPasswordEmpty"), Shown(box));

			// A wrong password: the server answers 401, shown as the log-in failure message.
			email.text = "parent@example.com";
			pass.text = "wrong";
			EngineHost.Frame();
			Click(Vector3.zero);
			RunUntil(() => box.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.LoginFailed"), Shown(box));
			Assert.Equal("", mgr.m_AppInfoMgr.CurrentUserID);

			// The right one: the user's uid reaches the app info manager and the menu goes on to the puzzle intro.
			pass.text = "secret1";
			EngineHost.Frame();
			Click(Vector3.zero);
			RunUntil(() => mgr.m_AppInfoMgr.CurrentUserID != "");
			Assert.Equal("1", mgr.m_AppInfoMgr.CurrentUserID);
			Assert.False(loginPanel.activeSelf);
			RunUntil(() => SceneManager.GetActiveScene().name == "ScIntroPuzzle");
			Assert.Empty(kit.Exceptions);
		}
	}

	[Fact]
	public void J13_Register_WithTermsTicked()
	{
		using (var kit = new ServerTestKit())
		{
			GameMgr mgr = kit.Boot();
			Camera();
			RegisterLoading("ScIntroPuzzle");
			GameObject loginPanel, createPanel;
			MenuMarketMgr menu = Menu(out loginPanel, out createPanel);
			InputField email = Input("Email", createPanel);
			ErrorMessageBox box = ErrorBox(createPanel);
			GameObject registerGo = Button("Register", createPanel, Vector3.zero);
			BT_Eula_CheckBox terms = null, news = null;
			BTIM_RegisterAccount reg = null;
			Func<string, Vector3, BT_Eula_CheckBox> box2 = (n, at) => Place<BT_Eula_CheckBox>(Button(n, createPanel, at), c =>
			{
				c.m_CheckedPicture = Go("Tick", c.gameObject, at, false);
				c.callback = new UnityEngine.Events.UnityEvent();
				c.callback.AddListener(() => reg.OnTermsChecked(c));
			});
			terms = box2("Terms", new Vector3(2, 0, 0));
			news = box2("News", new Vector3(-2, 0, 0));
			GameObject thanks = Go("ThankYou", createPanel);
			reg = Place<BTIM_RegisterAccount>(registerGo, r =>
			{
				r.m_Email = email; r.m_Terms = terms; r.m_NewsLetter = news; r.m_ErrorMessage = box; r.m_MessageThankYou = thanks;
				Field(r, "m_Render", Button("Render", registerGo, Vector3.zero));
				Field(r, "m_spin", Spin(createPanel));
			});
			EngineHost.RunFrames(2);
			menu.OpenProposeAccount();
			EngineHost.Frame();

			// Terms not ticked: refused before any request.
			email.text = "new@example.com";
			EngineHost.Frame();
			Click(Vector3.zero);
			Assert.Equal(TextMgr.Get("ErrorMessage.AcceptTerms"), Shown(box));
			Assert.Empty(kit.Server.Outbox);

			// Terms ticked: an e-mail already registered, then a malformed one, are refused by the server's codes.
			Click(terms.transform.position);
			Assert.True(terms.m_State);
			kit.Server.AddAccount("taken@example.com", "pw");
			email.text = "taken@example.com";
			Click(Vector3.zero);
			RunUntil(() => box.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.UseralreadyExists"), Shown(box));
			email.text = "not-an-email";
			Click(Vector3.zero);
			RunUntil(() => box.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.InvalidEmail"), Shown(box));

			// A new e-mail: it is registered, the password goes out by mail, the user is logged in.
			email.text = "new@example.com";
			Click(Vector3.zero);
			RunUntil(() => kit.Server.Outbox.ContainsKey("new@example.com"));
			RunUntil(() => thanks.activeSelf);
			RunUntil(() => mgr.m_AppInfoMgr.CurrentUserID != "");
			Assert.Equal("2", mgr.m_AppInfoMgr.CurrentUserID);
			Assert.False(thanks.activeSelf);
			RunUntil(() => SceneManager.GetActiveScene().name == "ScIntroPuzzle");
			Assert.Empty(kit.Exceptions);
		}
	}
}
