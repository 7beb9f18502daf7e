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
		return Place<ErrorMessageBox>(go, e => { TestKit.SetField(e, "m_Root", go); TestKit.SetField(e, "m_Text", text.AddComponent<TextMesh>()); });
	}

	static Spinner Spin(GameObject parent)
	{
		GameObject go = Go("Spinner", parent);
		return Place<Spinner>(go, s => { TestKit.SetField(s, "m_BackGround", Go("Back", go, default(Vector3), false)); TestKit.SetField(s, "m_Spinner", Go("Wheel", go, default(Vector3), false)); });
	}

	static InputField Input(string name, GameObject parent)
	{
		return Go(name, parent).AddComponent<InputField>();
	}

	static string Shown(ErrorMessageBox box)
	{
		return TestKit.GetField<TextMesh>(box, "m_Text").text;
	}

	// The log-in panel of the market menu, opened as its button does, with the log-in button at the centre.
	static BTIM_Login LoginScene(out GameObject loginPanel)
	{
		Camera();
		RegisterLoading("ScIntroPuzzle");
		GameObject createPanel;
		MenuMarketMgr menu = Menu(out loginPanel, out createPanel);
		GameObject form = Go("AccountLogin", loginPanel);
		InputField email = Input("Email", form), pass = Input("Password", form);
		Place<Pn_AccountLogin>(form, p => { p.m_TextName = email; p.m_TextPass = pass; });
		ErrorMessageBox box = ErrorBox(form);
		Spinner spin = Spin(form);
		BTIM_Login button = Place<BTIM_Login>(Button("Login", form, Vector3.zero), b =>
		{
			b.m_Email = email; b.m_PassWord = pass; b.m_ErrorMessage = box; b.m_Spin = spin;
			TestKit.SetField(b, "m_Render", Button("Render", b.gameObject, Vector3.zero));
		});
		EngineHost.RunFrames(2);
		menu.OpenLogin();
		EngineHost.Frame();
		return button;
	}

	[Fact]
	public void LogIn_WithTypedEmailAndPassword()
	{
		using (var kit = new ServerTestKit())
		{
			kit.Server.AddAccount("parent@example.com", "secret1");
			GameMgr mgr = kit.Boot();
			GameObject loginPanel;
			BTIM_Login button = LoginScene(out loginPanel);
			InputField email = button.m_Email, pass = button.m_PassWord;
			ErrorMessageBox box = button.m_ErrorMessage;

			// Empty fields: the button is greyed and says so, no request.
			TestKit.Click(Vector3.zero);
			Assert.Equal(TextMgr.Get("ErrorMessage.EmailOrPasswordEmpty"), Shown(box));

			// A wrong password: the server answers 401, shown as the log-in failure message.
			email.text = "parent@example.com";
			pass.text = "wrong";
			EngineHost.Frame();
			TestKit.Click(Vector3.zero);
			RunUntil(() => box.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.LoginFailed"), Shown(box));
			Assert.Equal("", mgr.m_AppInfoMgr.CurrentUserID);

			// The right one: the user's uid reaches the app info manager and the menu goes on to the puzzle intro.
			pass.text = "secret1";
			EngineHost.Frame();
			TestKit.Click(Vector3.zero);
			RunUntil(() => mgr.m_AppInfoMgr.CurrentUserID != "");
			Assert.Equal("1", mgr.m_AppInfoMgr.CurrentUserID);
			Assert.False(loginPanel.activeSelf);
			RunUntil(() => SceneManager.GetActiveScene().name == "ScIntroPuzzle");

			// Logged out (the unlog button brings the market intro back), another account logs in with its own uid;
			// logged out again, the first account with a wrong password is refused.
			kit.Server.AddAccount("child@example.com", "secret2");
			EngineHost.RegisterScene("ScIntroMarket", Camera);
			Func<string, string, ErrorMessageBox> relog = (mail, word) =>
			{
				RunUntil(() => SceneManager.GetActiveScene().name == "ScIntroPuzzle" && !ScLoading.IsLoading);
				Place<BT_Unlog>(Button("Unlog", null, Vector3.zero));
				EngineHost.Frame();
				TestKit.Click(Vector3.zero);
				RunUntil(() => SceneManager.GetActiveScene().name == "ScIntroMarket" && !ScLoading.IsLoading);
				BTIM_Login again = LoginScene(out loginPanel);
				again.m_Email.text = mail;
				again.m_PassWord.text = word;
				EngineHost.Frame();
				TestKit.Click(Vector3.zero);
				return again.m_ErrorMessage;
			};
			relog("child@example.com", "secret2");
			RunUntil(() => mgr.m_AppInfoMgr.CurrentUserID != "");
			Assert.Equal("2", mgr.m_AppInfoMgr.CurrentUserID);
			box = relog("parent@example.com", "wrong");
			RunUntil(() => box.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.LoginFailed"), Shown(box));
			Assert.Equal("", mgr.m_AppInfoMgr.CurrentUserID);
			Assert.Empty(kit.Exceptions);
		}
	}

	[Fact]
	public void Register_WithTermsTicked()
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
				TestKit.SetField(r, "m_Render", Button("Render", registerGo, Vector3.zero));
				TestKit.SetField(r, "m_spin", Spin(createPanel));
			});
			EngineHost.RunFrames(2);
			menu.OpenProposeAccount();
			EngineHost.Frame();

			// Terms not ticked: refused before any request.
			email.text = "new@example.com";
			EngineHost.Frame();
			TestKit.Click(Vector3.zero);
			Assert.Equal(TextMgr.Get("ErrorMessage.AcceptTerms"), Shown(box));
			Assert.Empty(kit.Server.Outbox);

			// Terms ticked: an e-mail already registered, then a malformed one, are refused by the server's codes.
			TestKit.Click(terms.transform.position);
			Assert.True(terms.m_State);
			kit.Server.AddAccount("taken@example.com", "pw");
			email.text = "taken@example.com";
			TestKit.Click(Vector3.zero);
			RunUntil(() => box.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.UseralreadyExists"), Shown(box));
			email.text = "not-an-email";
			TestKit.Click(Vector3.zero);
			RunUntil(() => box.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.InvalidEmail"), Shown(box));

			// A new e-mail: it is registered, the password goes out by mail, the user is logged in.
			email.text = "new@example.com";
			TestKit.Click(Vector3.zero);
			RunUntil(() => kit.Server.Outbox.ContainsKey("new@example.com"));
			RunUntil(() => thanks.activeSelf);
			RunUntil(() => mgr.m_AppInfoMgr.CurrentUserID != "");
			Assert.Equal("2", mgr.m_AppInfoMgr.CurrentUserID);
			Assert.False(thanks.activeSelf);
			RunUntil(() => SceneManager.GetActiveScene().name == "ScIntroPuzzle");
			Assert.Empty(kit.Exceptions);
		}
	}

	// The QA screen (ScIntroAndroid, drawn by OnGUI): a child's name typed and OK clicked registers QA+<name>.
	[Fact]
	public void Register_FromTheQAScreen()
	{
		using (var kit = new ServerTestKit())
		{
			GameMgr mgr = kit.Boot();
			Camera();
			RegisterLoading("ScIntroPuzzle");
			Func<ScIntroAndroid> screen = () =>
			{
				GameObject root = Go("ScIntroAndroid");
				ErrorMessageBox box = ErrorBox(root);
				ScIntroAndroid s = Place<ScIntroAndroid>(root, i => i.m_ErrorMessage = box);
				EngineHost.RunFrames(2);
				// The name field clicked, its "toto" erased, a name typed, OK clicked.
				TestKit.ClickGUI(20, 120);
				UnityEngine.Input.TypeText("\b\b\b\bAnn Lee");
				EngineHost.Frame();
				TestKit.ClickGUI(70, 390);
				return s;
			};
			screen();
			RunUntil(() => kit.Server.Outbox.ContainsKey("QA+AnnLee@STUDIO.EXAMPLE"));
			Assert.True(mgr.m_SlotMgr.CurrentSlot_IsOpen());
			Assert.Equal("Ann Lee", mgr.m_SlotMgr.CurrentSlot_GetPlayerName());
			RunUntil(() => SceneManager.GetActiveScene().name == "ScIntroPuzzle");

			// The same name again: refused by the server, and the screen says so.
			ScIntroAndroid again = screen();
			RunUntil(() => again.m_ErrorMessage.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.UseralreadyExists"), Shown(again.m_ErrorMessage));
			Assert.Equal("ERROR, please Check name: Ann Lee", TestKit.GetField<string>(again, "m_strError"));

			// The server gone once the client is known: the register call that cannot connect says so.
			TestKit.GetField<System.Net.HttpListener>(kit.Server, "m_Listener").Stop();
			ScIntroAndroid down = screen();
			RunUntil(() => down.m_ErrorMessage.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.ConnectionServerFailed"), Shown(down.m_ErrorMessage));
			Assert.Empty(kit.Exceptions);
		}
	}

	[Fact]
	public void KnowledgeUpload_SlotCountsReachTheServer()
	{
		using (var kit = new ServerTestKit())
		{
			GameMgr mgr = kit.Boot();
			Camera();
			SlotMgr slots = mgr.m_SlotMgr;
			// The player of slot 1 adds 3+4 twice, draws a 7 and starts a puzzle; slot 0 only draws a 7 (nothing started).
			slots.SetCurrentSlot(0);
			((KnowledgeArrayI)slots.CurrentSlot_GetKnowledge("HasDrawnNumber")).Increase(6);
			slots.SaveDataCurrentSlot();
			slots.SetCurrentSlot(1);
			var add = (KnowledgeArray2I)slots.CurrentSlot_GetKnowledge("Addition");
			add.Increase(2, 3);
			add.Increase(2, 3);
			((KnowledgeArrayI)slots.CurrentSlot_GetKnowledge("HasDrawnNumber")).Increase(6);
			slots.CurrentSlot_StartPuzzle();
			var status = new BT_ListPuzzle.LevelStatus { m_Filename = "Pz01", m_IsWIP = true, m_NbrStars = 2 };
			BT_ListPuzzle.SaveStatusInputList(BT_ListPuzzle.LevelStatus.GameType.Puzzle, new System.Collections.Generic.List<BT_ListPuzzle.LevelStatus> { status });
			slots.SaveDataCurrentSlot();
			mgr.m_AppInfoMgr.SetCurrentUserID("42");

			// The app info manager's timing: the first upload a minute after the start, none before.
			EngineHost.RunSeconds(55f);
			Assert.Empty(kit.Server.Knowledge);
			RunUntil(() => kit.Server.Knowledge.Count == 1);
			RunUntil(() => mgr.m_KnowledgeDataSender.m_LastSendingWasSuccess);

			using (var doc = System.Text.Json.JsonDocument.Parse(kit.Server.Knowledge[0]))
			{
				var root = doc.RootElement;
				Assert.Equal("42", root.GetProperty("user_id").GetString());
				Assert.Equal(1, root.GetProperty("profiles").GetArrayLength());
				var p = root.GetProperty("profiles")[0];
				Assert.Equal(1, p.GetProperty("slot_id").GetInt32());
				Assert.Equal(2, p.GetProperty("additions")[2][3].GetInt32());
				Assert.Equal(1, p.GetProperty("number_drawn")[6].GetInt32());
				Assert.Equal(1, p.GetProperty("levels_started").GetInt32());
				var pz = p.GetProperty("puzzles")[0];
				Assert.Equal("Pz01", pz.GetProperty("level_name").GetString());
				Assert.Equal(1, pz.GetProperty("game_status").GetInt32()); // work in progress: started
			}

			// The send-data button starts the same upload.
			Place<BT_SendData>(Button("SendData", null, Vector3.zero));
			EngineHost.Frame();
			TestKit.Click(Vector3.zero);
			RunUntil(() => kit.Server.Knowledge.Count == 2);
			Assert.Contains("\"user_id\":\"42\"", kit.Server.Knowledge[1]);
			Assert.Empty(kit.Exceptions);
		}
	}

	[Fact]
	public void CrashReport_OneReportPerFifteenSeconds()
	{
		using (var kit = new ServerTestKit())
		{
			GameMgr mgr = kit.Boot();
			Camera();
			mgr.m_AppInfoMgr.SetCurrentUserID("42");
			Place<BT_TestCrash>(Button("TestCrash", null, Vector3.zero));
			EngineHost.Frame();

			// The test-crash button throws; the exception logged goes to the server with the game's identity.
			TestKit.Click(Vector3.zero);
			Assert.Equal(new[] { "Test crash" }, kit.Exceptions.ConvertAll(e => e.Substring(e.IndexOf(':') + 2)));
			RunUntil(() => kit.Server.CrashReports.Count == 1);
			using (var doc = System.Text.Json.JsonDocument.Parse(kit.Server.CrashReports[0]))
			{
				var r = doc.RootElement;
				Assert.Equal("Numbers", r.GetProperty("Game").GetString());
				Assert.Equal("1.0.0.1", r.GetProperty("Version").GetString());
				Assert.Equal("42", r.GetProperty("UserID").GetString());
				Assert.Contains("Test crash", r.GetProperty("Condition").GetString());
				Assert.True(r.GetProperty("SystemInfo").GetProperty("processorCount").GetInt32() > 0);
			}

			// A second crash within 15 seconds is dropped; one after them, in the next scene, is sent.
			EngineHost.RunSeconds(10f);
			TestKit.Click(Vector3.zero);
			EngineHost.RunSeconds(1f);
			System.Threading.Thread.Sleep(300);
			EngineHost.Frame();
			Assert.Single(kit.Server.CrashReports);
			EngineHost.RegisterScene("ScIntro", () => { Camera(); Place<BT_TestCrash>(Button("TestCrash", null, Vector3.zero)); });
			Application.LoadLevel("ScIntro");
			EngineHost.RunSeconds(5f);
			TestKit.Click(Vector3.zero);
			RunUntil(() => kit.Server.CrashReports.Count == 2);
			Assert.Equal(3, kit.Exceptions.Count);
		}
	}

	[Fact]
	public void CrashReporterScript_HandsLogsToThePluginRunner()
	{
		using (var kit = new ServerTestKit())
		{
			kit.Boot();
			Place<CrashReporterScript>(Go("CrashReporter"), c => TestKit.SetField(c, "appID", "numbers-app"));
			EngineHost.Frame();
			var runner = UnityEngine.Object.FindObjectOfType<UnityEngine.CrashLog.LoggingCoroutineRunner>();
			Assert.Equal("1.0.0.1", runner.Version);
			Assert.Equal("Ignored", runner.UserId);
			Assert.Equal("numbers-app", runner.ProjectId);
		}
	}

	// A 3x2 runner level image: top row red, blue, white; bottom row black.
	const string LevelPng = "iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAYAAACddGYaAAAAFElEQVR42mP4z8AAQmDAwADmQDAAoHkK9pQ/PTUAAAAASUVORK5CYII=";

	[Fact]
	public void Ftp_ListDownloadUploadAndNumsPhp()
	{
		using (var kit = new ServerTestKit())
		{
			// The level host's folder and the upload site's folder, each served by its own FTP server with the code's users.
			string levels = TestRun.NewFolder(), uploads = TestRun.NewFolder();
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(levels, "web/Runner"));
			System.IO.File.WriteAllBytes(System.IO.Path.Combine(levels, "web/Runner/city_2.png"), Convert.FromBase64String(LevelPng));
			System.IO.File.WriteAllText(System.IO.Path.Combine(levels, "web/Runner/readme.txt"), "runner levels");
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(uploads, "NumberInfo"));
			kit.SetEnv("NUMBERS_FTP", kit.StartFtp(levels, "YOUR_FTP_USER", "YOUR_FTP_PASSWORD"));
			kit.SetEnv("NUMBERS_FTP_UPLOAD", "ftp://" + kit.StartFtp(uploads, "<FTP_USERNAME>", "<FTP_PASSWORD>"));
			GameMgr mgr = kit.Boot();
			Camera();
			RunUntil(() => mgr.m_FtpMgr.IsLocalComputed());

			// List and download.
			var names = mgr.m_FtpMgr.GetFileList("web/Runner/");
			names.Sort();
			Assert.Equal(new[] { "city_2.png", "readme.txt" }, names);
			Assert.Equal("runner levels", mgr.m_FtpMgr.DownLoadData("web/Runner/readme.txt"));

			// The runner's download button brings the PNG level into the level bank, decoded.
			int before = mgr.m_LvlBk.GetNbrLevel();
			GameObject picto = Button("Difficulty", null, new Vector3(0, 3, 0));
			Place<RunnerLevelGenerator>(Go("RunnerLevelGenerator"), g =>
			{
				g.m_PictoDifficulty = picto;
				for (int i = 0; i < 4; i++) g.m_LMatStar.Add(new Material((Shader)null));
			});
			Place<StartDownloadFtpFiles>(Button("Download", null, Vector3.zero));
			EngineHost.Frame();
			TestKit.Click(Vector3.zero);
			RunUntil(() => mgr.m_LvlBk.GetNbrLevel() == before + 1);
			string name = mgr.m_LvlBk.GetName(before);
			Assert.EndsWith("/web/Runner/city_2.png", name);
			RN_Level level = mgr.m_LvlBk.GetLevel(name);
			Assert.Equal(3, level.m_TexLevel.width);
			Assert.Equal(Color.red, level.m_TexLevel.GetPixel(0, 1));
			Assert.Equal(Color.black, level.m_TexLevel.GetPixel(2, 0));

			// The knowledge report goes up by FTP: the plain report, then the gzip one holding the insights JSON.
			mgr.m_AppInfoMgr.SetCurrentUserID("42");
			mgr.m_SlotMgr.CurrentSlot_StartPuzzle();
			mgr.m_SlotMgr.CurrentSlot_SetPlayerName("Lea");
			BT_ListPuzzle.SaveStatusInputList(BT_ListPuzzle.LevelStatus.GameType.Puzzle, new System.Collections.Generic.List<BT_ListPuzzle.LevelStatus> { new BT_ListPuzzle.LevelStatus { m_Filename = "Pz01" } });
			mgr.m_SlotMgr.SaveDataCurrentSlot();
			new FTPSendKnowledgeData().SendData();
			string[] sent = System.IO.Directory.GetFiles(System.IO.Path.Combine(uploads, "NumberInfo"));
			Array.Sort(sent);
			Assert.Equal(2, sent.Length);
			Assert.Matches(@"42_\d{8}_\d{4}\.json$", sent[0]);
			Assert.Equal(sent[0] + ".gz", sent[1]);
			using (var doc = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(sent[0])))
			{
				Assert.Equal("Pz01", doc.RootElement.GetProperty("PlayerStatus")[0].GetProperty("Slot_0//LevelStatus")[0].GetProperty("m_Filename").GetString());
				Assert.Equal("Lea", doc.RootElement.GetProperty("Slot_Infos")[0].GetProperty("m_PlayerName").GetString());
			}
			using (var gz = new System.IO.Compression.GZipStream(System.IO.File.OpenRead(sent[1]), System.IO.Compression.CompressionMode.Decompress))
			using (var doc = System.Text.Json.JsonDocument.Parse(gz))
				Assert.Equal("Pz01", doc.RootElement.GetProperty("profiles")[0].GetProperty("puzzles")[0].GetProperty("level_name").GetString());

			// nums.php is posted to the FTP host's web server: here the FTP host setting points at the server stand-in.
			FtpMgr.m_FtpLocal = kit.Server.Url.Substring("http://".Length);
			mgr.m_FtpMgr.SendData("nums=1,2,3");
			RunUntil(() => kit.Server.NumsPosts.Count == 1);
			Assert.Equal("nums=1,2,3", kit.Server.NumsPosts[0]);
			Assert.Empty(kit.Exceptions);
		}
	}

	[Fact]
	public void ServerUnreachable_LogInSaysConnectionFailed_UploadFailsQuietly()
	{
		using (var kit = new ServerTestKit())
		{
			kit.SetEnv("NUMBERS_SERVER", "http://127.0.0.1:1");
			GameMgr mgr = kit.Boot();
			GameObject loginPanel;
			BTIM_Login button = LoginScene(out loginPanel);
			button.m_Email.text = "parent@example.com";
			button.m_PassWord.text = "secret1";
			EngineHost.Frame();
			TestKit.Click(Vector3.zero);
			RunUntil(() => button.m_ErrorMessage.IsShowing);
			Assert.Equal(TextMgr.Get("ErrorMessage.ConnectionServerFailed"), Shown(button.m_ErrorMessage));
			Assert.True(loginPanel.activeSelf);

			// A knowledge upload that cannot reach the server is logged as an error and marked failed.
			mgr.m_AppInfoMgr.SetCurrentUserID("42");
			mgr.m_SlotMgr.CurrentSlot_StartPuzzle();
			BT_ListPuzzle.SaveStatusInputList(BT_ListPuzzle.LevelStatus.GameType.Puzzle, new System.Collections.Generic.List<BT_ListPuzzle.LevelStatus> { new BT_ListPuzzle.LevelStatus { m_Filename = "Pz01" } });
			mgr.m_SlotMgr.SaveDataCurrentSlot();
			mgr.m_KnowledgeDataSender.SendData();
			RunUntil(() => kit.Errors.Contains("Knowledge storage failed with CONNECTION_FAILED"));
			Assert.False(mgr.m_KnowledgeDataSender.m_LastSendingWasSuccess);
			Assert.Single(kit.Exceptions, e => e.Contains("StatusCode: -1"));
		}
	}
}
