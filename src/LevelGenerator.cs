/*
 * Keeps a catalogue of menu items and the builders that lay out each game level. AddTitle,
 * AddFolder, AddLevel and AddScene all go through AddItem. AddItem appends each item to a flat
 * list, where its position equals its index, and to a per-folder list, and the getters read those
 * lists by position. Each LvlFunc takes an x offset and fills the scene with numbers, receptors,
 * tool boxes, props or enemy waves, mostly through m_NSDS.m_DesignFactory, which must be set
 * first. The constructor fills the catalogue, a zone/branch map and a difficulty table, and
 * GenerateLevel reads these through the static CurrentMap fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LevelGenerator
{
	/// <summary>
	/// Signature shared by every level builder. The float is an x offset: a few builders (Pyramid,
	/// Props, World_Test00, Trampoline, the sandbox tools) add it to their positions, and most
	/// ignore it.
	/// </summary>
	public delegate void LvlFunc(float x);

	/// <summary>
	/// One catalogue entry. Each Add method sets just one of titleName, folderName, level or
	/// sceneName. The getters tell the kinds apart by which of these fields is non-null, so the
	/// other fields must stay null.
	/// </summary>
	public struct Item
	{
		/// <summary>
		/// Value of idx when the item was added, which is also its position in items, because each
		/// Add method appends exactly once.
		/// </summary>
		public int index;
		public string titleName;
		public string folderName;
		public string sceneName;
		public LvlFunc level;
		
		/// <summary>
		/// Key of the itemsByFolder list the item was filed under. AddItem fills it in, and it is
		/// "ALL" unless a folder name is passed.
		/// </summary>
		public string parentFolder;
	}
	
	/// <summary>
	/// Position in items read by the GetCurrent getters. Nothing here bounds-checks it, so it must
	/// stay below GetNbItems().
	/// </summary>
	public int Index;//current level
	/// <summary>
	/// Next index to hand out. Each Add method post-increments it, so the first item registered
	/// gets 0 and the indexes run without gaps.
	/// </summary>
	int idx;

	/// <summary>
	/// Titles carry only a name and are filed under the default "ALL" folder. An empty name still
	/// counts as a title, because GetItemName tests for null rather than for empty.
	/// </summary>
	void AddTitle(string name) 
	{
		Item it = new Item();
		it.index = idx++; 
		it.titleName = name; 
		AddItem(it);
	}
	
	
	/// <summary>
	/// Registers the folder as an item inside parentFolder only. No list is created under the
	/// folder's own name until the first level is filed there, so a folder with no levels reads as
	/// empty through GetItems' fallback.
	/// </summary>
	void AddFolder(string name,string parentFolder="ALL") 
	{
		Item it = new Item();
		it.index = idx++; 
		it.folderName = name; 
		AddItem(it,parentFolder);
	}
	
	/// <summary>
	/// Stores the delegate, not its result: the level is built only when a caller invokes it. The
	/// same method added twice gives two entries, and each one runs afresh, so random builders draw
	/// new values each time.
	/// </summary>
	void AddLevel(LvlFunc lvl,string parentFolder="ALL") 
	{
		Item it = new Item();
		
		it.index = idx++; 
		
		it.level = lvl;
		AddItem(it,parentFolder);
	}
	
	/// <summary>
	/// Scene entries hold only a name, so IsItemAFolder and IsItemALevel both report false for
	/// them.
	/// </summary>
	void AddScene(String name,string parentFolder="ALL") 
	{
		Item it = new Item();
		
		it.index = idx++; 
		
		it.sceneName = name;
		AddItem(it,parentFolder);
	}
	
	/// <summary>
	/// Item is a struct, so it arrives here as a copy. parentFolder is set on that copy, and each
	/// Add call below stores a further copy, so items and the folder list hold equal but separate
	/// values.
	/// </summary>
	void AddItem(Item it,string parentFolder="ALL") 
	{
		it.parentFolder = parentFolder;
		// Creates the folder list lazily on first use, so only folders that actually received an
		// item get a key.
		if (!itemsByFolder.ContainsKey(parentFolder))
			itemsByFolder[parentFolder] = new List<Item>();
		
		itemsByFolder[parentFolder].Add(it);
		// Appending to items keeps items[n].index equal to n, since every Add method takes idx++
		// right before calling here and nothing else adds to items.
		items.Add(it);
	}
	
	/// <summary>
	/// Flat list in registration order. GetItemName, GetItemLevel, GetCurrentItem and the Is*
	/// checks all read it by position.
	/// </summary>
	List<Item> items = new List<Item>();
	/// <summary>
	/// The same items grouped by parentFolder. Top-level titles, folders, levels and scenes sit
	/// under "ALL".
	/// </summary>
	Dictionary<string,List<Item>> itemsByFolder = new Dictionary<string, List<Item>>();
	/// <summary>
	/// Returns the stored list itself when the folder is known, so a caller that changes it changes
	/// the catalogue. An unknown folder, or one that received no items, gets a fresh empty list
	/// that is not stored.
	/// </summary>
	public List<Item> GetItems(string parentFolder)
	{
		if (itemsByFolder.ContainsKey (parentFolder))
			return itemsByFolder [parentFolder];
		return new List<Item>();
	}
	
	/// <summary>
	/// Tries the title, then the folder, then the level delegate's method name. For example, an
	/// item added with AddLevel(Lvl_TutoMoving) returns "Lvl_TutoMoving". A blank title added with
	/// AddTitle(string.Empty) returns "" from the first test.
	/// </summary>
	public string GetItemName(int i)
	{
		if(items[i].titleName != null)
		{
			return items[i].titleName;
		}
		if(items[i].folderName != null)
		{
			return items[i].folderName;
		}
		return items[i].level.Method.Name;
	}
	
	/// <summary>
	/// Null for titles, folders and scenes, since only AddLevel sets level.
	/// </summary>
	public LvlFunc GetItemLevel(int i)
	{
		return items[i].level;
	}
	
	/// <summary>
	/// Index must be a valid position in items; List indexing throws ArgumentOutOfRangeException
	/// otherwise. The same precondition holds for the two GetCurrent getters below.
	/// </summary>
	public Item GetCurrentItem()
	{
		return items[Index];
	}
	
	public string GetCurrentItemName()
	{
		return GetItemName(Index);
	}
	
	public LvlFunc GetCurrentLevel()
	{
		return GetItemLevel(Index);
	}

	public int GetNbItems()
	{
		return items.Count;
	}

	/// <summary>
	/// A title also has a null folderName and a null level, so titles report false both here and in
	/// IsItemALevel.
	/// </summary>
	public bool IsItemAFolder(int index)
	{
		return items[index].folderName!=null;
	}

	public bool IsItemALevel(int index)
	{
		return items[index].level!=null;
	}
}

//following stuff is for generated Levels
public partial class LevelGenerator
{
	/// <summary>
	/// Supplies the m_DesignFactory used by CreateNum and by every receptor or accessory spawn. The
	/// constructor leaves it unset. Lvl_World_Test00 is the one builder here that looks it up
	/// itself; the rest use whatever value has already been assigned.
	/// </summary>
	public NumSceneDirectoryServices m_NSDS;

	/// <summary>
	/// Field initializers run before this body, so items, itemsByFolder, formByDifficulty,
	/// speedDifficulty and hugeDifficulty already exist when Order, OrderMap and
	/// InitiateGeneratedLevels run. InitiateGeneratedLevels multiplies by the two difficulty arrays
	/// and would fail if they were null.
	/// </summary>
	public LevelGenerator()
	{
		// Instance is set before the setup calls, so code reached from them already sees this
		// object. The static initializer below then stores the same object again.
		Instance = this;
		Order();
		OrderMap();
		InitiateGeneratedLevels();
		rY = 1.9f;
	}

	/// <summary>
	/// Constructing the instance in a static field initializer builds the whole catalogue, map and
	/// difficulty table when the type's static fields are initialized.
	/// </summary>
	public static LevelGenerator Instance = new LevelGenerator ();
	/// <summary>
	/// Static map coordinates read by GenerateLevel: Z picks the zone, Y the branch within it, and
	/// X scales the target difficulty.
	/// </summary>
	static public int CurrentMapX=0;//default start of level 0
	static public int CurrentMapY=0;//default start of branche 0
	static public int CurrentMapZ=0;//default start of object 0

	/// <summary>
	/// One generated-level recipe. formBaseId indexes formBases, and sequenceMaxCriteria is how
	/// many targets and number groups to spawn (1 to 5). speedSeq indexes speedDifficulty and the
	/// wave speed table, and hugeSeq indexes hugeDifficulty and widens the group range.
	/// </summary>
	public struct Form
	{
		public int formBaseId;
		public int sequenceMaxCriteria;
		public int speedSeq;
		public int hugeSeq;
	}

	private enum noomType { ROD=0, ROD_FLAME = 1, BALL_FLAME = 2, BALL_LINKED = 3 }
	/// <summary>
	/// Indexed as [zone][branch][slot]. OrderMap fills it, and GenerateLevel counts its branches to
	/// measure how far the player has come.
	/// </summary>
	public List<List<List<LvlFunc>>> m_LevelMap = new List<List<List<LvlFunc>>>();

	/// <summary>
	/// Overload that takes the value before the position and makes _TenPow optional; it only
	/// reorders the arguments for the other overload.
	/// </summary>
	public void CreateNum(NumFactory.NumType _type, int _value, Vector3 _pos, bool _TenPow = false)
	{
		CreateNum(_type, _pos, _value, _TenPow);
	}

	/// <summary>
	/// Fills a NumConfig and lets the design factory find or create the number object under the
	/// World root.
	/// </summary>
	public void CreateNum(NumFactory.NumType _type, Vector3 _pos, int _value, bool _TenPow)
	{
		NumConfig config = new NumConfig();
		config.NumT = _type;
		config.Value = _value;
		config.Fold = _TenPow;
		// With _TenPow the power is the digit count minus one: 400 gives 2 and 30 gives 1. A
		// single digit gives 0, so Fold is set while TenPower stays 0.
		if (_TenPow)
			config.TenPower = _value.ToString().Length - 1;
		config.Position = _pos;
		config.RootObject = "World";
		m_NSDS.m_DesignFactory.FindOrInstantiate(config);
	}

	/// <summary>
	/// Instantiates the shared Buildman prefab at _Pos and hands its BuildingMan the building
	/// prefab loaded from _Name. The prefab field is set before Init is called, and the caller gets
	/// the component back to configure its upgrader.
	/// </summary>
	BuildingMan CreateBuilding(string _Name, Vector3 _Pos)
	{
		GameObject buildmanPrefab = (GameObject)Resources.Load("Prefab/Building/Buildman");
		GameObject buildingPrefab = (GameObject)Resources.Load(_Name);
		GameObject buildman = (GameObject)GameObject.Instantiate(buildmanPrefab, _Pos, Quaternion.identity);
		BuildingMan building = buildman.GetComponent<BuildingMan>();
		building.m_BuildingPrefab = buildingPrefab;
		building.Init();
		return building;
	}
	
	/// <summary>
	/// Builds 3 zones of 5 branches. Each branch runs GoHubBack, then three generated levels, then
	/// GoHub, giving 5 slots per branch and 75 delegates in all. Clearing first makes a repeat call
	/// rebuild the map rather than append to it.
	/// </summary>
	public void OrderMap()
	{
		m_LevelMap.Clear();
		int zoneCount = 3;
		int branchCount = 5;
		int generatedCount = 3;
		for (int z = 0; z < zoneCount; z++)
		{
			m_LevelMap.Add(new List<List<LvlFunc>>());
			for (int y = 0; y < branchCount; y++)
			{
				List<LvlFunc> branch = new List<LvlFunc>();
				branch.Add(new LvlFunc(Lvl_GoHubBack));
				for (int g = 0; g < generatedCount; g++)
				{
					branch.Add(new LvlFunc(GenerateLevel));
				}
				branch.Add(new LvlFunc(Lvl_GoHub));
				m_LevelMap[z].Add(branch);
			}
		}
	}

	/// <summary>
	/// Builds formByDifficulty, the table GenerateLevel picks from. Each formBases row is
	/// {category, weight}. The category decides which spawn path Lvl_CategoryReceptorHeight takes,
	/// and the weight scales the difficulty; the row's position is the formBaseId its switch tests.
	/// </summary>
	public void InitiateGeneratedLevels()
	{
		formBases = new float[][]
		{
			new float[]{0,1},//w, cst
			new float[]{0,1.25f},//w, cst
			new float[]{0,2},//w, minMax
			new float[]{0,2.5f},//w, minMax
			new float[]{0,1.25f},//w, mix
			new float[]{1,1.25f},//t, cst
			new float[]{1,4},//t, minMax
			new float[]{1,4.25f},//t, mix
			new float[]{1,4.5f},//t, cst
			new float[]{1,3},//t, mix
			new float[]{2,1.5f},//b, cst
			new float[]{2,5},//b, minMax
			new float[]{2,6},//b, minMax
			new float[]{2,7},//b, minMax
			new float[]{2,4},//b, minMax
		};
			// The loops run over each row, each sequence count from 1 to 5, each speed index from
			// 0 to 3 and each huge index 0 and 1. The product of weight, count and the two
			// difficulty factors becomes the key. Example: row 3 {0, 2.5} with seq 2, speed 1 and
			// huge 1 gives 2.5 * 2 * 3 * 1.5 = 22.5.
			for (int f = 0; f < formBases.Length; f++) 
			{
				for (int seq = 1; seq <= 5; seq++)
				{
					float difficulty = 0;
					
					var form = new Form ();
					form.sequenceMaxCriteria = seq;
					
					for (int speed = 0; speed < 4; speed++)
					{		
						// Rows whose category is 1 add no forms, so formByDifficulty only holds
						// forms from category 0 and 2 rows.
						if(formBases[f][0] != 1)
						{
						for(int huge= 0; huge<2; huge++)
						{
							difficulty = formBases [f] [1] * seq * speedDifficulty[speed] * hugeDifficulty[huge];
							// Different combinations can share a product. For example, row 0 with
							// seq 3, speed 0 and huge 0 gives 3, and so does row 0 with seq 1,
							// speed 1 and huge 0. For that reason each key maps to a list of
							// forms.
							if(!formByDifficulty.ContainsKey(difficulty))
								formByDifficulty.Add (difficulty, new List<Form>());
						
						// form is reused across the loops, but Form is a struct, so Add stores a
						// copy. Later field changes do not touch entries already in the list.
						form.formBaseId = f;
						form.sequenceMaxCriteria = seq;
						form.speedSeq = speed;
						form.hugeSeq = huge;
						formByDifficulty [difficulty].Add (form);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Factors multiplied into each form's difficulty and indexed by speedSeq. The same index also
	/// picks the wave speed and behaviour in Lvl_CategoryReceptorHeight.
	/// </summary>
	private float[] speedDifficulty = new float[] {1, 3, 7, 10};//response time in seconds
	/// <summary>
	/// Factor indexed by hugeSeq. Huge index 1 also widens the random group sizes from 1..5 to
	/// 1..10.
	/// </summary>
	private float[] hugeDifficulty = new float[] {1, 1.5f};

	/// <summary>
	/// Keys are kept in ascending order, which GenerateLevel's second scan relies on to stop at the
	/// first key above the target.
	/// </summary>
	private SortedDictionary<float, List<Form>> formByDifficulty = new SortedDictionary<float, List<Form>>();
	//! formBaseId, cst=steps(cardinal) / minMax=ProportionalToIdx / mix=Both, averageNb

	public void GenerateLevel(float x)
	{
		// Builds one generated level for the current map position. It measures progress as the
		// branches reached over the total, scales the largest difficulty by that and by
		// CurrentMapX, then picks a random form at the nearest difficulty not above the target.
		// The rest of the logging only reports those numbers.
		string lvlName = CurrentMapZ + "-" + CurrentMapY;
		Debug.Log ("Lvl name:" + lvlName);

		// total counts branches up to and including the current one. Each zone before CurrentMapZ
		// adds the branch count read from m_LevelMap[CurrentMapZ], which is 5 for every zone
		// OrderMap builds, and the current branch adds CurrentMapY + 1. Example: zone 2, branch 1
		// gives 5 + 5 + 2 = 12.
		int total = 0;
		if(CurrentMapZ > 0)
		for (int i = 0; i < CurrentMapZ ; i++)
			{
				total += m_LevelMap [CurrentMapZ].Count;
			}
		
		total += CurrentMapY + 1;
					 
		Debug.Log ("LvlCountCurrent:" + total);

		int lvlCount = 0;
		// lvlCount is the total number of branches: 3 * 5 = 15 with OrderMap's map.
		for (int i = 0; i < m_LevelMap.Count; i++)
		{
			lvlCount += m_LevelMap [i].Count;
		}
		Debug.Log ("LvlCountmax:" + lvlCount);
		Debug.Log ("Room:" + CurrentMapX);


		// Scans every key for the largest. With the table built in InitiateGeneratedLevels that is
		// row 13's 7 * 5 * 10 * 1.5 = 525.
		var iDiff = formByDifficulty.Keys.GetEnumerator();
		float maxDifficulty = 0;
		while (iDiff.MoveNext())
		{
			if ((float)iDiff.Current > maxDifficulty)
				maxDifficulty = (float)iDiff.Current;
		}
		Debug.Log ("Difficulty Max: " + maxDifficulty);

		
		// The progress share is multiplied by the maximum, then by 0.5 + CurrentMapX / 6, which is
		// float division since 6f is a float. Example: a total of 12 out of 15 gives 0.8 * 525 =
		// 420. CurrentMapX 0 halves that to 210, and CurrentMapX 3 leaves it at 420.
		float difficultyRequired = ((float)total / (float) lvlCount) * maxDifficulty;
		difficultyRequired *= (0.5f + CurrentMapX / 6f);
		Debug.Log ("Difficulty Required: " + difficultyRequired);

		// Walks the keys upward. indMin ends as the largest key at or below the target, and indMax
		// as the first key above it, where the loop breaks.
		iDiff = formByDifficulty.Keys.GetEnumerator();
		float indMin = -1;
		float indMax = -1;
		while (iDiff.MoveNext())
		{
			if ((float)iDiff.Current <= difficultyRequired)
				indMin = (float)iDiff.Current;
			else
			{
				indMax = (float)iDiff.Current;
				break;
			}
		}
		// A target below the smallest key leaves indMin at -1, so the smallest key, held in
		// indMax, is used instead. A target above every key keeps indMin at the largest key.
		if (indMin == -1)
			indMin = indMax;
		// The int Random.Range excludes its upper bound, so any form in that difficulty's list can
		// be picked and the index never runs past the list.
		int randItemForDiff = UnityEngine.Random.Range (0, formByDifficulty [indMin].Count);
		var pickedForm = formByDifficulty [indMin] [randItemForDiff];


		Debug.Log ("searchedDifficulty: " + indMin);
		Debug.Log ("formBaseId: " + pickedForm.formBaseId);
		Debug.Log ("seq: " + pickedForm.sequenceMaxCriteria);
		Debug.Log ("speed: " + pickedForm.speedSeq);
		Debug.Log ("huge: " + pickedForm.hugeSeq);
		Debug.Log (formBases [pickedForm.formBaseId] [1] + " * " + (float)pickedForm.sequenceMaxCriteria + " * " + speedDifficulty [pickedForm.speedSeq] + " * " + hugeDifficulty [pickedForm.hugeSeq]);
		
		// The form is laid out at x offset 0, not at this method's x.
		Lvl_CategoryReceptorHeight (0, pickedForm);
	}

	/// CATEGORY RECEPTOR HEIGHT
	#region CATEGORY RECEPTOR HEIGHT
	private float[][] formBases; //cf: GDD

	/// <summary>
	/// Wave speeds picked by speedSeq in Lvl_CategoryReceptorHeight: indexes 0 and 2 use
	/// speedMiddle, 1 uses speedSlow and 3 uses speedFast.
	/// </summary>
	private float speedSlow = 0.2f;//response time in seconds
	private float speedMiddle = 0.4f;
	private float speedFast = 0.6f;

	/// <summary>
	/// Base height for receptors and waves across the builders; many place targets at rY plus an
	/// offset.
	/// </summary>
	public float rY = 1.9f;

	/// <summary>
	/// Lays out one form. Random group sizes become the targets, and a parallel array of cube
	/// values becomes the numbers the player starts with. The case that matches formBaseId sets how
	/// cube values derive from the groups, and the row's category sets what kind of target is
	/// spawned.
	/// </summary>
	private void Lvl_CategoryReceptorHeight (float x,Form f)
	{
		//random groups
		int[] randGroups = new int[f.sequenceMaxCriteria];
		// Each sequence gets a group size from 1 to 5, or from 1 to 10 when hugeSeq is 1, because
		// the int Range excludes its maximum.
		for (int sequence = 0; sequence < f.sequenceMaxCriteria; sequence++) 
		{
			if(f.hugeSeq == 0)
				randGroups[sequence] = UnityEngine.Random.Range(1, 6);
			else
				randGroups[sequence] = UnityEngine.Random.Range(1, 11);
		} 
		
		// Two cube slots per sequence, at 2i and 2i + 1. A slot left at 0 spawns nothing in the
		// final loop.
		int[] randCubes = new int[f.sequenceMaxCriteria * 2];
		switch (f.formBaseId) 
		{
		// Rows 0, 5 and 10 give one cube per group, equal to that group, in the first slot. Cubes
		// and targets therefore match one to one.
		case 0://w, cst
		case 5://t, cst
		case 10://b, cst
			for(int i = 0;i < randGroups.Length;i++)
			{
				randCubes[i * 2] = randGroups[i];
			}
			break;
		case 1://w, cst
		case 6://t, cst
		case 11://b, cst
			if(UnityEngine.Random.Range(1, 2) == 0)
			{
				for(int i = 0;i < f.sequenceMaxCriteria;i++)
				{
					int randSplit = UnityEngine.Random.Range(1, randGroups[i]);
					randCubes[i * 2] = randSplit;
					randCubes[i * 2 + 1] = randGroups[i] - randSplit;
				}
			}
			else
			{
				// Packs consecutive groups into cubes of at most 10, written at the first slot of
				// the current sequence. Example groups 4, 3, 5: nothing is written after the 4; 4
				// + 3 = 7 goes to slot 2 because i is odd, and 5 goes to slot 4 because it is the
				// last group. Groups 8, 5 go over 10, which gives 10 at slot 2 and 3 at slot 3. In
				// this path the cubes total the same as the groups.
				int randAccu = 0;
				for(int i = 0;i < f.sequenceMaxCriteria;i++)
				{
					if(randAccu + randGroups[i] > 10)
					{
						randCubes[i * 2] = 10;
						randCubes[i * 2 + 1] = randAccu + randGroups[i] - 10;
						randAccu = 0;
					}
					else
					{
						randAccu += randGroups[i];
						if(i == f.sequenceMaxCriteria - 1 || i % 2 == 1)
						{
							randCubes[i * 2] = randAccu;
							randAccu = 0;
						}
					}
				}
			}
			break;
		// Rows 2, 3, 7, 8, 12 and 13 give two cubes per group. A group of 1 gets two cubes of 2 to
		// 10 each. A larger group g gets a first cube a in 2..g-1 and a second in g-a+1..g-1, so
		// the pair sums to more than g. Example: g = 5 and a = 3 give a second cube of 3 or 4.
		case 2://w, cst
		case 3://w, cst
		case 7://t, cst
		case 8://t, cst
		case 12://b, cst
		case 13://b, cst
			for(int i = 0;i < f.sequenceMaxCriteria;i++)
			{
				if(randGroups[i] == 1)
				{
					randCubes[i * 2] = UnityEngine.Random.Range(2, 11);
					randCubes[i * 2 + 1] = UnityEngine.Random.Range(2, 11);
				}
				else
				{
					randCubes[i * 2] = UnityEngine.Random.Range(2, randGroups[i]);
					randCubes[i * 2 + 1] = UnityEngine.Random.Range(randGroups[i] - randCubes[i * 2] + 1, randGroups[i]);
				}
			}
			break;
		// Rows 4, 9 and 14 also set up the left tool box. Categories 0 and 1 get Block as the
		// current tool, and category 2 gets an added Write tool with Ball as the current tool.
		// Only groups above 3 get a cube, valued from 3 below to 1 below the group; g = 7, for
		// example, gives 4 to 6.
		case 4://w, mix
		case 9://t, mix
		case 14://b, mix
			ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetBouchonState(false, true, true, true);
			ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Block,ToolBox.ToolBoxType.Ball});
			if(formBases[f.formBaseId][0] < 2)
				ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Block);
			else
			{
				ToolBoxMgr.GetToolBox ("ToolBoxLeft").AddTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Write});
				ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Ball);
			}
			
			for(int i = 0;i < f.sequenceMaxCriteria;i++)
			{
				if(randGroups[i] > 3)
					randCubes[i * 2] = UnityEngine.Random.Range(randGroups[i] - 3, randGroups[i]);
			}
			break;
		}
		
		// Category 0 spawns either fixed receptors or a wave of block targets. The fixed layout
		// needs speed index 0 and a coin flip, since the int Range(0, 2) returns 0 or 1.
		if(formBases[f.formBaseId][0] == 0)//w, cst
		{
			if(UnityEngine.Random.Range(0, 2) == 0 && f.speedSeq == 0)
			{
				for(int i = 0;i < f.sequenceMaxCriteria;i++)
				{
					// Receptors step left by 1.5 per sequence from 7 + x, each needing its group's
					// size.
					m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
					                                                                      .SetAttributes("Position", new Vector3 (7 + x - i * 1.5f , rY), "NeededNumb", randGroups[i]));
				}
			}
			else
			{
				// Appends to the wave already current in ZombieWaveManager rather than building a
				// new one, then launches it after all elements are added.
				ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
				float speedTmp = 0;
				// Speed by speedSeq: 0 and 2 give speedMiddle, 1 gives speedSlow and 3 gives
				// speedFast. Only index 0 uses GoForwardAndStop.
				float[] tmp = {speedMiddle, speedSlow, speedMiddle, speedFast };
				speedTmp = tmp[f.speedSeq];
				AntiNumbScript.AntiNumbBehaviour antiBehaviour;
				if (f.speedSeq==0)
					antiBehaviour=AntiNumbScript.AntiNumbBehaviour.GoForwardAndStop;
				else
					antiBehaviour=AntiNumbScript.AntiNumbBehaviour.GoForward;
				for(int i = 0;i < f.sequenceMaxCriteria;i++)
				{
					// The first argument grows with i. i * 1 is an integer, which is then divided
					// by the float speed and tripled: speed 0.4 and i = 2 give 15. Each element
					// carries its group size and starts at (8, rY).
					waveTmp.m_LElement.Add (new WaveElement(i * 1/speedTmp * 3, WaveType.Block, randGroups[i], new Vector3(8, rY, 0), speedTmp, antiBehaviour));
				}
				waveTmp.Launch();
			}
		}
		else if(formBases[f.formBaseId][0] == 1)//t, cst
		{
			// Category 1 always spawns fixed receptors, shown with heads and without shadows,
			// spaced like category 0.
			for(int i = 0;i < f.sequenceMaxCriteria;i++)
			{
				m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
				                                                                      .SetAttributes("Position", new Vector3 (7 + x - i * 1.5f, rY), "NeededNumb", randGroups[i], "ShowShadow", false, "ShowHead", true));
			}
		}
		else if(formBases[f.formBaseId][0] == 2)//b, cst
		{
			// Category 2 mirrors category 0. It spawns either ball receptors spaced 2.2 apart and
			// raised 2 to 5 above rY, or a ball wave raised 2 to 7, with the same speed and
			// behaviour choice.
			if(UnityEngine.Random.Range(0, 2) == 0 && f.speedSeq == 0)
			{
				for(int i = 0;i < f.sequenceMaxCriteria;i++)
				{
					m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
				                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (7 + x - i * 2.2f, rY + UnityEngine.Random.Range (2, 6)), "NeededNumb", randGroups[i]));
				}
			}
			else
			{
				ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
				float speedTmp = 0;
				float[] tmp = {speedMiddle, speedSlow, speedMiddle, speedFast };
				speedTmp = tmp[f.speedSeq];
				AntiNumbScript.AntiNumbBehaviour antiBehaviour;
				if (f.speedSeq==0)
					antiBehaviour=AntiNumbScript.AntiNumbBehaviour.GoForwardAndStop;
				else
					antiBehaviour=AntiNumbScript.AntiNumbBehaviour.GoForward;
				for(int i = 0;i < f.sequenceMaxCriteria;i++)
				{
					waveTmp.m_LElement.Add (new WaveElement(i * 1/speedTmp * 3, WaveType.Ball, randGroups[i], new Vector3(8, rY + UnityEngine.Random.Range(2, 8), 0), speedTmp, antiBehaviour));
				}
				waveTmp.Launch();
			}
		}
		
		// Each slot pair shares one column: slots 2k and 2k + 1 both sit at x - 1 - 2.6k, and the
		// odd slot is raised by its partner's value. Example, pair k = 1 at x 0: both sit at x
		// -3.6; slot 2 is at height 4 and slot 3 at 4 + randCubes[2].
		for(int i = 0;i < randCubes.Length;i++)
		{
			float respectivePosX = 0;
			float respectivePosY = 4;
			if(i % 2 == 0)
			{
				respectivePosX = -1 + x - i * 1.3f;
			}
			else
			{
				respectivePosX = -1 + x - (i - 1) * 1.3f;
				respectivePosY += randCubes[i - 1];
			}
			// Empty slots are skipped only after their position is worked out, so a zero first
			// slot still raises its partner by 0.
			if(randCubes[i] == 0)
				continue;
			NumFactory.NumType numTmp;
			// Categories 0 and 1 get blocks and category 2 gets balls. With TenPow true, TenPower
			// is the digit count minus one: 0 for 1 to 9 and 1 for 10.
			if (formBases[f.formBaseId][0] < 2)
				numTmp = NumFactory.NumType.BLOC;
			else
				numTmp = NumFactory.NumType.BALL;
			CreateNum (numTmp,new Vector3 (respectivePosX, respectivePosY),randCubes [i], true);
		}
	}
	#endregion
	
	/// <summary>
	/// Bare sandbox: all tools and the -10..10 bounds from SetDefaultSandBoxConfig, with nothing
	/// else placed.
	/// </summary>
	void Lvl_Sandbox(float x = 0)
	{
		SetDefaultSandBoxConfig ();
	}

	/// <summary>
	/// Sandbox with a Cardinette whose ball mode is off, plus random props dropped above the play
	/// area at z 2.
	/// </summary>
	void Lvl_Sandbox_CardinalityRods(float x = 0)
	{
		SetDefaultSandBoxConfig ();
		GameObject Red = (GameObject)Resources.Load("Prefab/Cardinette");
		GameObject MonoRedCardinette=(GameObject)GameObject.Instantiate(Red,new Vector3(8, 0.5f, 2),Quaternion.identity);
		MonoRedCardinette.GetComponent<CardiScript>().m_ModeBall=false;
		
		GameObject prefab;
		// The bound in the loop condition is drawn again before each pass, so the prop count is
		// random and the loop ends at the first draw not above i. Each prop name takes a digit
		// from 1 to 9, as in Prefab/Item/blubB03_Props.
		for(int i=0; i<UnityEngine.Random.Range(0, 10); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/blubB0" + UnityEngine.Random.Range(1, 10)+"_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(10f,14f),2), Quaternion.identity);
		}
		for(int i=0; i<UnityEngine.Random.Range(0, 10); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/blubR0" + UnityEngine.Random.Range(1, 10)+"_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(10f,14f),2), Quaternion.identity);
		}
		for(int i=0; i<UnityEngine.Random.Range(0, 10); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/blubV0" + UnityEngine.Random.Range(1, 10)+"_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(10f,14f),2), Quaternion.identity);
		}
				
		for(int i=0; i<UnityEngine.Random.Range(0, 10); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/Ston0" + UnityEngine.Random.Range(1, 10)+"_Props");
			// Stones start higher, at 15 to 20, than the 10 to 14 band used for the coloured
			// props.
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(15f,20f),2), Quaternion.identity);
		}
		
		// At least one brick spawns, since i = 0 passes any draw from 1 to 3.
		for(int i=0; i<UnityEngine.Random.Range(1, 4); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/brique_12_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(15f,20f),2), Quaternion.identity);
		}
	}

	/// <summary>
	/// Same layout as the rods sandbox, but with rod mode off instead of ball mode and every prop
	/// at z 0 rather than 2.
	/// </summary>
	void Lvl_Sandbox_CardinalityBalls(float x = 0)
	{
		SetDefaultSandBoxConfig ();
		GameObject Red = (GameObject)Resources.Load("Prefab/Cardinette");
		GameObject MonoRedCardinette=(GameObject)GameObject.Instantiate(Red,new Vector3(8, 0.5f, 2),Quaternion.identity);
		MonoRedCardinette.GetComponent<CardiScript>().m_ModeRod=false;
		
		GameObject prefab;
		for(int i=0; i<UnityEngine.Random.Range(0, 10); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/blubB0" + UnityEngine.Random.Range(1, 10)+"_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(10f,14f),0), Quaternion.identity);
		}
		for(int i=0; i<UnityEngine.Random.Range(0, 10); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/blubR0" + UnityEngine.Random.Range(1, 10)+"_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(10f,14f),0), Quaternion.identity);
		}
		for(int i=0; i<UnityEngine.Random.Range(0, 10); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/blubV0" + UnityEngine.Random.Range(1, 10)+"_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(10f,14f),0), Quaternion.identity);
		}
		
		for(int i=0; i<UnityEngine.Random.Range(0, 10); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/Ston0" + UnityEngine.Random.Range(1, 10)+"_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(15f,20f),0), Quaternion.identity);
		}
		
		for(int i=0; i<UnityEngine.Random.Range(1, 4); i++)
		{
			prefab = (GameObject)Resources.Load("Prefab/Item/brique_12_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range(0f,19f), UnityEngine.Random.Range(15f,20f),0), Quaternion.identity);
		}
	}

	/// <summary>
	/// Places the megaphone 5 left of x at height 7 on top of the sandbox tools.
	/// </summary>
	void Lvl_Sandbox_NamingTool(float x = 0)
	{
		SetDefaultSandBoxConfig ();
		GameObject leSpeaker = (GameObject)Resources.Load ("Accessoires/Megaphone");
		GameObject.Instantiate (leSpeaker, new Vector3 (x - 5, 7, 0), Quaternion.identity);
	}

	void Lvl_Sandbox_NamingToolBig(float x = 0)
	{
		SetDefaultSandBoxConfig ();
	}

	/// <summary>
	/// Loads OsmosTransformer with the generic Resources.Load, so no cast is needed, and places it
	/// 5 right of x.
	/// </summary>
	void Lvl_Sandbox_PositionTool(float x = 0)
	{
		SetDefaultSandBoxConfig ();
		GameObject tmp = Resources.Load<GameObject>("OsmosTransformer");
		GameObject.Instantiate(tmp, new Vector3(x + 5, 1.4f), Quaternion.identity);
	}

	void Lvl_Sandbox_MultiplicationTool(float x = 0)
	{
		SetDefaultSandBoxConfig ();
		GameObject.Find ("Min").transform.position = new Vector3 (-10, 0);
		GameObject.Find ("Max").transform.position = new Vector3 (10, 30);

		GameObject red = (GameObject)Resources.Load("Prefab/Flag");
		GameObject.Instantiate (red, new Vector3 (-5, 2.8f), Quaternion.identity);
	}
	
	/// <summary>
	/// Two thin cubes at heights 6 and 10 span around x + 5. Props are placed just above them:
	/// feathers and a leaf at height 11, and the Pacman, Megaphone and Champi at height 7.
	/// </summary>
	public void Lvl_Sandbox_Props(float x = 0) 
	{
		SetDefaultSandBoxConfig ();
		GameObject cube1 = GameObject.CreatePrimitive (PrimitiveType.Cube);
		cube1.transform.position = new Vector3 (x + 5, 6, 0.5f);
		cube1.transform.localScale = new Vector3 (8, 0.3f, 1);
		GameObject cube2 = GameObject.CreatePrimitive (PrimitiveType.Cube);
		cube2.transform.position = new Vector3 (x + 5, 10, 0.5f);
				cube2.transform.localScale = new Vector3 (x + 8, 0.3f, 1);

		GameObject Props = (GameObject)Resources.Load("Accessoires/Plume");
		GameObject.Instantiate (Props, new Vector3 (x + 2, 11), Quaternion.identity);
		GameObject.Instantiate (Props, new Vector3 (x + 4, 11), Quaternion.identity);
		Props = (GameObject)Resources.Load("Accessoires/Feuille");
		GameObject.Instantiate (Props, new Vector3 (x + 6, 11), Quaternion.identity);
		
		Props = (GameObject)Resources.Load("Accessoires/Pacman");
		GameObject.Instantiate (Props, new Vector3 (x + 2, 7), Quaternion.identity);
		
		Props = Resources.Load<GameObject>("Accessoires/Megaphone");
		GameObject.Instantiate (Props, new Vector3 (x + 4.5f, 7), Quaternion.identity);
		
		Props = Resources.Load<GameObject>("Accessoires/Champi");
		GameObject.Instantiate (Props, new Vector3 (x + 6, 7), Quaternion.identity);
	}
	
	/// <summary>
	/// Last slot of each branch in m_LevelMap. It sets camera size 7 and BG2, places the out gate
	/// far back at z 600, a few stars stepping up and to the right, and a block of 1 at (-8, 5).
	/// </summary>
	void Lvl_GoHub(float x = 0)
	{
		Camera.main.orthographicSize = 7;

		SelectBkg("BG2");
		
		GameObject GateOut = (GameObject)Resources.Load("Prefab/stargateout");
		GameObject.Instantiate (GateOut, new Vector3(5.0f,2.4f, 600), Quaternion.identity);
		
		GameObject Star = (GameObject)Resources.Load ("Accessoires/Star");
		for(int i = 0 ; i < UnityEngine.Random.Range (2, 5) ; i++)
			GameObject.Instantiate (Star, new Vector3(-1 + i , 12 + i), Quaternion.identity);
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-8 , 5), 1, false);
	}
	
	/// <summary>
	/// First slot of each branch. Besides placing the back gate, it hides rocher, shows sortie and
	/// swaps the positions of Max and Max2.
	/// </summary>
	void Lvl_GoHubBack(float x = 0)
	{
		Camera.main.orthographicSize = 7;

		SelectBkg("BG2");
		
		GameObject GateBack = (GameObject)Resources.Load("Prefab/stargateback");
		GameObject.Instantiate (GateBack, new Vector3(-6.0f,2.4f, 600), Quaternion.identity);
		
		GameObject Rocher = GameObject.Find("rocher") as GameObject;
		Rocher.SetActive(false);
		
		GameObject Sortie = GameObject.Find("sortie") as GameObject;
		Sortie.SetActive(true);
		
		GameObject GameObjectBackground = GameObject.Find ("Max");
		
		// cameraBase keeps Max's old position so Max2 can take it after Max has moved; without it,
		// both would end up at the same spot.
		Vector3 cameraBase = GameObjectBackground.transform.position;
		Vector3 back = GameObject.Find("Max2").transform.position;
		GameObject.Find("Max").transform.position = back;
		GameObject.Find("Max2").transform.position = cameraBase;

		CreateNum(NumFactory.NumType.BLOC, new Vector3(-3, 5), 1, false);
		
		// A leading slash makes Find look only at root objects. PermaLevel is created only when
		// none is there, so returning through this slot does not stack copies.
		GameObject permaLevel = GameObject.Find("/PermaLevel");
		if (permaLevel == null)
		{
			GameObject permaLevelPrefab = (GameObject)Resources.Load("Prefab/PermaLevel");
			permaLevel = (GameObject)GameObject.Instantiate(permaLevelPrefab, Vector3.zero, Quaternion.identity);
		}

		SoundMgr.PlaySoundOnCam("Sound/Samba7", 0.4f, false);
	}

	/// <summary>
	/// One receptor needing 1 at x 2 and one unfolded block of 1 at x -1.
	/// </summary>
	void Lvl_TutoMoving(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (2, rY), "NeededNumb", 1, "TenPow", 0));
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 2.4f),1, false);
	}

	/// <summary>
	/// Same as the first moving level but with 4, and the block now starts right of the receptor.
	/// </summary>
	void Lvl_TutoMoving02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-1, rY), "NeededNumb", 4, "TenPow", 0));
		CreateNum(NumFactory.NumType.BLOC, new Vector3(2, 2.4f),4, false);
	}

	/// <summary>
	/// The TrouTaupe helper is parented to World with its scale reset to one, then told to play its
	/// eat selection. The two blocks of 1 add up to the 2 the receptor needs.
	/// </summary>
	void Lvl_TutoEating(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f, 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;//!!! For BIG HARD CODED animation
		leTrouTaupe.transform.localScale = Vector3.one;//!!! For BIG HARD CODED animation
		leTrouTaupe.GetComponent<TutoSelection>().Select("eat");
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (2, rY), "NeededNumb", 2, "TenPow", 0));
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 2.4f),1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-0.5f, 2.4f),1, false);
	}

	/// <summary>
	/// Blocks 1 + 2 + 2 + 1 total 6, the receptor's need, and sit on both sides of it.
	/// </summary>
	void Lvl_TutoEating02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-0.4f, rY), "NeededNumb", 6, "TenPow", 0));
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-4, 2.4f),1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-2, 2.4f),2, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(2, 2.4f),2, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(4, 2.4f),1, false);
	}

	/// <summary>
	/// Blocks 1 + 4 + 5 total 10, the receptor's need.
	/// </summary>
	void Lvl_TutoEating03(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (0, rY), "NeededNumb", 10, "TenPow", 0));
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 2.4f),1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-0.5f, 2.4f),4, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(5, 2.4f),5, false);
	}

	/// <summary>
	/// After the helper's slice selection, one block of 3 faces three receptors of 1 each.
	/// </summary>
	void Lvl_TutoSlicing(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f, 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;//!!! For BIG HARD CODED animation
		leTrouTaupe.transform.localScale = Vector3.one;//!!! For BIG HARD CODED animation
		leTrouTaupe.GetComponent<TutoSelection>().Select("slice");
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (3, rY), "NeededNumb", 1, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 1, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 1, "TenPow", 0));
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 2.4f),3, false);
	}

	/// <summary>
	/// A block of 4 placed between two receptors of 2.
	/// </summary>
	void Lvl_TutoSlice02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-5, rY), "NeededNumb", 2, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 2, "TenPow", 0));
				
		CreateNum(NumFactory.NumType.BLOC, new Vector3(0, 2.4f), 4, false);
	}

	/// <summary>
	/// A block of 9 against receptors of 2, 3 and 4; the block starts at x 7 on the right.
	/// </summary>
	void Lvl_TutoSlice03(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-2, rY), "NeededNumb", 2, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (1.5f, rY), "NeededNumb", 3, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 4, "TenPow", 0));
				
		CreateNum(NumFactory.NumType.BLOC, new Vector3(7, 2.4f), 9, false);
	}

	/// <summary>
	/// Same 9 split as the previous level, but the receptors run 4, 3, 2 from the left.
	/// </summary>
	void Lvl_TutoSlice04(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-5, rY), "NeededNumb", 4, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-2, rY), "NeededNumb", 3, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (1.5f, rY), "NeededNumb", 2, "TenPow", 0));
				
		CreateNum(NumFactory.NumType.BLOC, new Vector3(5, 2.4f), 9, false);
	}

	/// <summary>
	/// A block of 8 between two receptors of 4.
	/// </summary>
	void Lvl_TutoSlice05(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-5, rY), "NeededNumb", 4, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 4, "TenPow", 0));
				
		CreateNum(NumFactory.NumType.BLOC, new Vector3(0, 2.4f), 8, false);
	}

	/// <summary>
	/// A block of 7 against two receptors of 3, one more than they need in all.
	/// </summary>
	void Lvl_TutoSlice06(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-5, rY), "NeededNumb", 3, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 3, "TenPow", 0));
				
		CreateNum(NumFactory.NumType.BLOC, new Vector3(0, 5f), 7, false);
	}

	/// <summary>
	/// The receptors show heads and hide shadows, and the blocks of 6 and 7 match them one each.
	/// </summary>
	void Lvl_TutoTipHead(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-5, rY), "NeededNumb", 6, "TenPow", 0, "ShowHead", true, "ShowShadow", false));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 7, "TenPow", 0, "ShowHead", true, "ShowShadow", false));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 5), 6, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(1, 5), 7, false);
	}

	/// <summary>
	/// A block of 2 against two headed receptors of 1.
	/// </summary>
	void Lvl_TutoSlice07(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-5, rY), "NeededNumb", 1, "TenPow", 0, "ShowHead", true, "ShowShadow", false));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 1, "TenPow", 0, "ShowHead", true, "ShowShadow", false));

		CreateNum(NumFactory.NumType.BLOC, new Vector3(0, 5), 2, false);
	}

	/// <summary>
	/// Wide level with bounds -50 to 50 and no zoom child. It shows the coin counter, scatters 30
	/// Feuille accessories along rY and sets up eight buildings at z 700.
	/// </summary>
	void Lvl_CookieIsland(float x = 0)
	{
		GameObject.Find ("Min").transform.position = new Vector3 (-50, 0);
		GameObject.Find ("Max").transform.position = new Vector3 (50, 30);

		Camera.main.transform.FindChild ("Zoom").gameObject.SetActive (false);

		((ScTemplate)ScBase.Instance).m_CoinCounter.SetActive(true);
		
		for(int i=0; i<30; i++)
			m_NSDS.m_DesignFactory.FindOrInstantiate (new AccessoireConfig().SetAttributes ("Position", new Vector3(UnityEngine.Random.Range(-50f,50f), rY), "PrefabName", "Feuille"));

		// CreateBuilding returns each BuildingMan so the upgrade data below can be set on it.
		BuildingMan Lezard0 = CreateBuilding ("Prefab/Building/Instance/Generateur_2/Lezard", new Vector3(-53, 3, 700));
		BuildingMan Kennel0 = CreateBuilding ("Prefab/Building/Instance/Building_1/Building_1", new Vector3(-46, 3, 700));
		//For Teacher Demo:
		BuildingMan Mole0 = CreateBuilding ("Prefab/Building/Instance/Generateur_1/Taupiqueur", new Vector3(-35, 3, 700));
		BuildingMan Mole1 = CreateBuilding ("Prefab/Building/Instance/Generateur_1/Taupiqueur", new Vector3(-20, 3, 700));
		BuildingMan Lezard1 = CreateBuilding ("Prefab/Building/Instance/Generateur_2/Lezard", new Vector3(0, 3, 700));
		BuildingMan Mole2 = CreateBuilding ("Prefab/Building/Instance/Generateur_1/Taupiqueur", new Vector3(20, 3, 700));
		BuildingMan Mole3 = CreateBuilding ("Prefab/Building/Instance/Generateur_1/Taupiqueur", new Vector3(35, 3, 700));
		BuildingMan Kennel1 = CreateBuilding ("Prefab/Building/Instance/Building_1/Building_1", new Vector3(45, 3, 700));
		// Lezard0 gets 2 states, with state 1 slot 0 outputting Feuille at duration 10, and is
		// then upgraded.
		Lezard0.m_Upgrader.SetTotalStateCount (2);
		Lezard0.m_Upgrader.SetGeneratorOutput (1,0,"Feuille");
		Lezard0.m_Upgrader.SetGeneratorDuration (1, 10);
		Lezard0.Upgrade ();
		// Kennel0 gets 2 states. State 1 slot 0 gets shop data pairing (2, Feuille) with (1,
		// Star), and slot 1 of state 1 is disabled before the upgrade.
		Kennel0.m_Upgrader.SetTotalStateCount (2);
		Kennel0.m_Upgrader.SetShopData (1,0,new EconomicData (2, "Feuille"),new EconomicData (1,"Star"));
		Kennel0.m_Upgrader.DisableSlot (1, 1);
		Kennel0.Upgrade ();
		
	
		// The mole upgrades read m_LUpgrade indexes 1 to 3, so the Taupiqueur prefab must have at
		// least four entries or these lines throw. Inputs are 3, then 15, then 2 diam, and each
		// later state outputs Star from one more slot, all at duration 20.
		Mole0.m_Upgrader.m_LUpgrade [1].m_Input.m_Quantity = 3;
		Mole0.m_Upgrader.m_LUpgrade [2].m_Input.m_Quantity = 15;
		Mole0.m_Upgrader.m_LUpgrade [3].m_Input.m_Quantity = 2;
		Mole0.m_Upgrader.m_LUpgrade [3].m_Input.m_Object = "diam";
		Mole0.m_Upgrader.SetGeneratorOutput (1,0,"Star");
		Mole0.m_Upgrader.SetGeneratorDuration (1, 20);
		Mole0.m_Upgrader.SetGeneratorOutput (2,0,"Star");
		Mole0.m_Upgrader.SetGeneratorOutput (2,1,"Star");
		Mole0.m_Upgrader.SetGeneratorDuration (2, 20);
		Mole0.m_Upgrader.SetGeneratorOutput (3,0,"Star");
		Mole0.m_Upgrader.SetGeneratorOutput (3,1,"Star");
		Mole0.m_Upgrader.SetGeneratorOutput (3,2,"Star");
		Mole0.m_Upgrader.SetGeneratorDuration (3, 20);
		
		// Same settings as Mole0.
		Mole1.m_Upgrader.m_LUpgrade [1].m_Input.m_Quantity = 3;
		Mole1.m_Upgrader.m_LUpgrade [2].m_Input.m_Quantity = 15;
		Mole1.m_Upgrader.m_LUpgrade [3].m_Input.m_Quantity = 2;
		Mole1.m_Upgrader.m_LUpgrade [3].m_Input.m_Object = "diam";
		Mole1.m_Upgrader.SetGeneratorOutput (1,0,"Star");
		Mole1.m_Upgrader.SetGeneratorDuration (1, 20);
		Mole1.m_Upgrader.SetGeneratorOutput (2,0,"Star");
		Mole1.m_Upgrader.SetGeneratorOutput (2,1,"Star");
		Mole1.m_Upgrader.SetGeneratorDuration (2, 20);
		Mole1.m_Upgrader.SetGeneratorOutput (3,0,"Star");
		Mole1.m_Upgrader.SetGeneratorOutput (3,1,"Star");
		Mole1.m_Upgrader.SetGeneratorOutput (3,2,"Star");
		Mole1.m_Upgrader.SetGeneratorDuration (3, 20);
		
		// Same settings as Mole0.
		Mole2.m_Upgrader.m_LUpgrade [1].m_Input.m_Quantity = 3;
		Mole2.m_Upgrader.m_LUpgrade [2].m_Input.m_Quantity = 15;
		Mole2.m_Upgrader.m_LUpgrade [3].m_Input.m_Quantity = 2;
		Mole2.m_Upgrader.m_LUpgrade [3].m_Input.m_Object = "diam";
		Mole2.m_Upgrader.SetGeneratorOutput (1,0,"Star");
		Mole2.m_Upgrader.SetGeneratorDuration (1, 20);
		Mole2.m_Upgrader.SetGeneratorOutput (2,0,"Star");
		Mole2.m_Upgrader.SetGeneratorOutput (2,1,"Star");
		Mole2.m_Upgrader.SetGeneratorDuration (2, 20);
		Mole2.m_Upgrader.SetGeneratorOutput (3,0,"Star");
		Mole2.m_Upgrader.SetGeneratorOutput (3,1,"Star");
		Mole2.m_Upgrader.SetGeneratorOutput (3,2,"Star");
		Mole2.m_Upgrader.SetGeneratorDuration (3, 20);
		
		// Same settings as Mole0.
		Mole3.m_Upgrader.m_LUpgrade [1].m_Input.m_Quantity = 3;
		Mole3.m_Upgrader.m_LUpgrade [2].m_Input.m_Quantity = 15;
		Mole3.m_Upgrader.m_LUpgrade [3].m_Input.m_Quantity = 2;
		Mole3.m_Upgrader.m_LUpgrade [3].m_Input.m_Object = "diam";
		Mole3.m_Upgrader.SetGeneratorOutput (1,0,"Star");
		Mole3.m_Upgrader.SetGeneratorDuration (1, 20);
		Mole3.m_Upgrader.SetGeneratorOutput (2,0,"Star");
		Mole3.m_Upgrader.SetGeneratorOutput (2,1,"Star");
		Mole3.m_Upgrader.SetGeneratorDuration (2, 20);
		Mole3.m_Upgrader.SetGeneratorOutput (3,0,"Star");
		Mole3.m_Upgrader.SetGeneratorOutput (3,1,"Star");
		Mole3.m_Upgrader.SetGeneratorOutput (3,2,"Star");
		Mole3.m_Upgrader.SetGeneratorDuration (3, 20);
		
		// Lezard1 takes 20, then 3 diam, then 10 diam, and outputs diam from one, two and three
		// slots at duration 40.
		Lezard1.m_Upgrader.m_LUpgrade [1].m_Input.m_Quantity = 20;
		Lezard1.m_Upgrader.m_LUpgrade [2].m_Input.m_Quantity = 3;
		Lezard1.m_Upgrader.m_LUpgrade [2].m_Input.m_Object = "diam";
		Lezard1.m_Upgrader.m_LUpgrade [3].m_Input.m_Quantity = 10;
		Lezard1.m_Upgrader.m_LUpgrade [3].m_Input.m_Object = "diam";
		Lezard1.m_Upgrader.SetGeneratorOutput (1,0,"diam");
		Lezard1.m_Upgrader.SetGeneratorDuration (1, 40);
		Lezard1.m_Upgrader.SetGeneratorOutput (2,0,"diam");
		Lezard1.m_Upgrader.SetGeneratorOutput (2,1,"diam");
		Lezard1.m_Upgrader.SetGeneratorDuration (2, 40);
		Lezard1.m_Upgrader.SetGeneratorOutput (3,0,"diam");
		Lezard1.m_Upgrader.SetGeneratorOutput (3,1,"diam");
		Lezard1.m_Upgrader.SetGeneratorOutput (3,2,"diam");
		Lezard1.m_Upgrader.SetGeneratorDuration (3, 40);
		
		// Kennel1 gets 2 states like Kennel0 but is not upgraded here. Its shop pairs (20, Star)
		// with (1, diam), and its state 1 input quantity is 10.
		Kennel1.m_Upgrader.SetTotalStateCount (2);
		Kennel1.m_Upgrader.m_LUpgrade [1].m_Input.m_Quantity = 10;
		Kennel1.m_Upgrader.SetShopData (1,0,new EconomicData (20, "Star"),new EconomicData (1,"diam"));
		Kennel1.m_Upgrader.DisableSlot (1, 1);

		// Graphics are refreshed only after all data edits; Lezard0 is not in this list.
		Mole0.m_Upgrader.UpdateGraphic ();
		Mole1.m_Upgrader.UpdateGraphic ();
		Mole2.m_Upgrader.UpdateGraphic ();
		Mole3.m_Upgrader.UpdateGraphic ();
		Lezard1.m_Upgrader.UpdateGraphic ();
		Kennel0.m_Upgrader.UpdateGraphic ();
		Kennel1.m_Upgrader.UpdateGraphic ();
						
		// PipeRod is the only tool offered, and Empty is set as the current tool.
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ToolBox.ToolBoxType.PipeRod});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Empty);
		
		SoundMgr.PlaySoundOnCam("Sound/Ambiance/funnymonkey-a-mp3", 0.02f, true);
	}

	/// <summary>
	/// Blocks 5 and 8 total 13, as do receptors 9 and 4, so no block matches a receptor by itself.
	/// </summary>
	void Lvl_SliceAndGroup(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (3, rY), "NeededNumb", 9, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 4, "TenPow", 0));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-5, 5), 5, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-4, 5), 8, false);
	}

	/// <summary>
	/// Same 13 total against receptors of 7 and 6; both blocks start at (-1, 5).
	/// </summary>
	void Lvl_SliceAndGroup02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-5, rY), "NeededNumb", 7, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 6, "TenPow", 0));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 5), 5, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 5), 8, false);
	}
	
	/// <summary>
	/// The receptor needs 1 at TenPow 1 and the block is an unfolded 10; the helper plays its
	/// doubleTap selection.
	/// </summary>
	void Lvl_TutoTenReductionBasic(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f, 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;//!!! For BIG HARD CODED animation
		leTrouTaupe.transform.localScale = Vector3.one;//!!! For BIG HARD CODED animation
		leTrouTaupe.GetComponent<TutoSelection>().Select("doubleTap");
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (6, rY), "NeededNumb", 1, "TenPow", 1));
		CreateNum(NumFactory.NumType.BLOC, new Vector3(2, 5f),10, false);
	}

	/// <summary>
	/// PipeRod is the current tool. No numbers spawn, only receptors of 2, 4, 6 and 8.
	/// </summary>
	void Lvl_TutoPipe(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PipeRod});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.PipeRod);
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-7, rY), "NeededNumb", 2 , "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-5, rY), "NeededNumb", 4, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 6, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 8, "TenPow", 0));
	}

	/// <summary>
	/// The box is instantiated at (0, 5), scaled by 2.5 and then moved to (0, 1). SetNextButton
	/// adds a receptor and a block of 1.
	/// </summary>
	void Lvl_AssociateColorToSize_TutoBox(float x = 0)
	{
		GameObject box = (GameObject)Resources.Load("TmpDesign/box1");
		GameObject box_set =(GameObject)GameObject.Instantiate(box,new Vector3 (0, 5f),Quaternion.identity);
		box_set.transform.localScale *= 2.5f;
		box_set.transform.position = new Vector3(0, 1);

		SetNextButton ();
	}

	/// <summary>
	/// Placeholder text plus the next button; the next two levels follow the same pattern.
	/// </summary>
	void Lvl_AssociateColorToSize_BoxDynamite(float x = 0)
	{
		DisplayTuto ("<size=75>TBD: WoodBox and Dynamite</size>");
		
		SetNextButton ();
	}

	void Lvl_AssociateColorToSize_TutoIronBox(float x = 0)
	{
		DisplayTuto ("<size=75>TBD: IronBox</size>");
		SetNextButton ();
	}

	void Lvl_AssociateColorToSize_IronBoxDynamite(float x = 0)
	{
		DisplayTuto ("<size=75>TBD: IronBox and Dynamite</size>");
		SetNextButton ();
	}

	/// <summary>
	/// Receptors 1 to 4 rise from left to right at x 1, 3, 5 and 7 under an arrow placed at z 500.
	/// They pass no TenPow.
	/// </summary>
	void Lvl_Ordering01(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PipeRod});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.PipeRod);
		GameObject arrow = (GameObject)Resources.Load("Prefab/ArrowOrder");
		GameObject.Instantiate (arrow, new Vector3(0, 8f, 500), Quaternion.identity);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (1, rY), "NeededNumb", 1));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (3, rY), "NeededNumb", 2));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 3));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 4));
	}

	/// <summary>
	/// Receptors 8, 6, 4 and 2 fall from left to right and show heads without shadows; Block is the
	/// only tool.
	/// </summary>
	void Lvl_Ordering02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Block});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Block);
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetBouchonState(false, true, true, true);
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (1, rY), "NeededNumb", 8, "ShowShadow", false, "ShowHead", true));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (3, rY), "NeededNumb", 6, "ShowShadow", false, "ShowHead", true));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 4, "ShowShadow", false, "ShowHead", true));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 2, "ShowShadow", false, "ShowHead", true));
	}

	/// <summary>
	/// Blocks 3 and 4 total 7, the need of the single ball receptor. PorteOsmose is offered in the
	/// right tool box.
	/// </summary>
	void Lvl_TutoBall(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxRight").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PorteOsmose});
		ToolBoxMgr.GetToolBox ("ToolBoxRight").SetCurrentTool (ToolBox.ToolBoxType.PorteOsmose);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-7, 2.4f),3, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-5, 2.4f),4, false);
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (0, rY), "NeededNumb", 7));
	}

	/// <summary>
	/// Blocks 1 + 2 + 3 + 4 total 10, the receptor's need.
	/// </summary>
	void Lvl_TutoTenAppearing(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (0, rY), "NeededNumb", 10));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-6, 5),1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-4, 5),2, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(4, 5),3, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(6, 5),4, false);
	}

	/// <summary>
	/// Each receptor needs 1 at TenPow 1 and gets an unfolded 10 on its side.
	/// </summary>
	void Lvl_TutoTenReduction(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-6, rY), "NeededNumb", 1, "TenPow", 1));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (6, rY), "NeededNumb", 1, "TenPow", 1));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-2, 5), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(2, 5), 10, false);
		
		DisplayTuto ("Reduction");
	}

	/// <summary>
	/// Four unfolded 10s feed two receptors of 10 at TenPow 0 on the edges and two receptors of 1
	/// at TenPow 1 inside.
	/// </summary>
	void Lvl_TutoTenReduction02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-8, rY), "NeededNumb", 10, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-6, rY), "NeededNumb", 1, "TenPow", 1));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 1, "TenPow", 1));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 10, "TenPow", 0));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-3, 5), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 5), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(1, 5), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(3, 5), 10, false);
	}

	/// <summary>
	/// Six receptors in two rows, at rY and rY + 8, alternate TenPow 1 and 0. Three 10s are
	/// unfolded and three folded; with _TenPow true, 10 gives TenPower 1.
	/// </summary>
	void Lvl_TutoTenReduction03(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-6, rY), "NeededNumb", 1, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (0, rY), "NeededNumb", 1, "TenPow", 1));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (6, rY), "NeededNumb", 1, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-6, rY + 8), "NeededNumb", 1, "TenPow", 1));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (0, rY + 8), "NeededNumb", 1, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (6, rY + 8), "NeededNumb", 1, "TenPow", 1));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-3, 5), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 7), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(1, 5), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-3, 5), 10, true);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-2, 7), 10, true);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(2, 5), 10, true);
	}

	/// <summary>
	/// Blocks 1 + 3 + 4 + 5 + 7 total 20, the two receptors' 10 + 10.
	/// </summary>
	void Lvl_TutoTenApprearing02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-8, rY), "NeededNumb", 10, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7.5f, rY), "NeededNumb", 10, "TenPow", 0));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-3, 5), 1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1.5f, 5), 3, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(0, 5), 4, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(1.5f, 5), 5, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(3, 5), 7, false);
	}

	/// <summary>
	/// PipeRod only. One receptor needs 1 at TenPow 1 and the other 10 at TenPow 0, and no numbers
	/// spawn.
	/// </summary>
	void Lvl_CombiTenAppearingAndRedux(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PipeRod});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.PipeRod);
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (5, rY), "NeededNumb", 1, "TenPow", 1));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7.5f, rY), "NeededNumb", 10, "TenPow", 0));
	}
	
	/// <summary>
	/// Four blocks of 1 and four of 10 alternate across the level. One receptor needs 4 at TenPow 1
	/// and the other 4 at TenPow 0.
	/// </summary>
	void Lvl_Tens(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (-1, rY), "NeededNumb", 4, "TenPow", 1));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (1, rY), "NeededNumb", 4, "TenPow", 0));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-8, 5), 1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-6.5f, 7), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-4, 5), 1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1.5f, 5), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(1.5f, 5), 1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(4, 7), 10, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(5.5f, 5), 1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(7, 5), 10, false);
	}

	/// <summary>
	/// Five receptors of 2, from x 8 down to 0, alternate TenPow 1 and 0. The left tool box offers
	/// Block only, with a different SetBouchonState pattern from the next level.
	/// </summary>
	void Lvl_CombiTenAppearingAndRedux02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Block});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Block);
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetBouchonState(false, false, true, true);
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (8, rY), "NeededNumb", 2, "TenPow", 1));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (6, rY), "NeededNumb", 2, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (4, rY), "NeededNumb", 2, "TenPow", 1));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (2, rY), "NeededNumb", 2, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (0, rY), "NeededNumb", 2, "TenPow", 1));
	}

	/// <summary>
	/// Receptors need 10 at TenPow 0 and 2 at TenPow 1, and Block is the only tool.
	/// </summary>
	void Lvl_CombiTenAppearingAndRedux03(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Block});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Block);
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetBouchonState(false, true, true, true);
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (8, rY), "NeededNumb", 10, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (6, rY), "NeededNumb", 2, "TenPow", 1));
	}

	/// <summary>
	/// The first four rod additions pass help true, which CreateLvlStructuredAddition forwards as
	/// ShowShadow; from 05 on it is false.
	/// </summary>
	void Lvl_VerticallyWrittenAdditionRods(float x = 0)
	{
		CreateLvlStructuredAddition (3, 4, 7, true);
	}
	
	void Lvl_VerticallyWrittenAdditionRods02(float x = 0)
	{
		CreateLvlStructuredAddition (15, 22, 37, true);
	}
	
	void Lvl_VerticallyWrittenAdditionRods03(float x = 0)
	{
		CreateLvlStructuredAddition (6, 6, 12, true);
	}
	
	void Lvl_VerticallyWrittenAdditionRods04(float x = 0)
	{
		CreateLvlStructuredAddition (9, 4, 13, true);
	}
	
	/// <summary>
	/// Three-digit case: 275 + 414 = 689 gives receptors of 9, 8 and 6.
	/// </summary>
	void Lvl_VerticallyWrittenAdditionRods05(float x = 0)
	{
		CreateLvlStructuredAddition (275, 414, 689, false);
	}
	
	void Lvl_VerticallyWrittenAdditionRods06(float x = 0)
	{
		CreateLvlStructuredAddition (18, 24, 42, false);
	}
	
	void Lvl_VerticallyWrittenAdditionRods07(float x = 0)
	{
		CreateLvlStructuredAddition (27, 55, 82, false);
	}
	
	/// <summary>
	/// 5613 + 2281 = 7894 has four non-zero digits, so all four receptor columns are used.
	/// </summary>
	void Lvl_VerticallyWrittenAdditionRods08(float x = 0)
	{
		CreateLvlStructuredAddition (5613, 2281, 7894, false);
	}
	
	void Lvl_VerticallyWrittenAdditionRods09(float x = 0)
	{
		CreateLvlStructuredAddition (2222, 6666, 8888, false);
	}
	
	/// <summary>
	/// In 88 + 2 = 90 the units digit of 90 is 0, so no receptor appears at x 7.3.
	/// </summary>
	void Lvl_VerticallyWrittenAdditionRods10(float x = 0)
	{
		CreateLvlStructuredAddition (88, 2, 90, false);
	}
	
	/// <summary>
	/// 999 + 1 = 1000 leaves only the thousands receptor at x -8.7.
	/// </summary>
	void Lvl_VerticallyWrittenAdditionRods11(float x = 0)
	{
		CreateLvlStructuredAddition (999, 1, 1000, false);
	}
	
	void Lvl_VerticallyWrittenAdditionRods12(float x = 0)
	{
		CreateLvlStructuredAddition(4538, 2595, 7133, false);
	}

	/// <summary>
	/// Same flame-ball builder as the VerticallyWrittenAdditionBalls levels, here with 1234 + 4921
	/// = 6155.
	/// </summary>
	void Lvl_StructuredAdditionFlameBalls(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (1234, 4921, 6155);
	}

	/// <summary>
	/// A single ball of 1 at (0, 8) and no receptor, with PorteOsmose in the right tool box.
	/// </summary>
	void Lvl_AdditionBall(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxRight").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PorteOsmose});
		ToolBoxMgr.GetToolBox ("ToolBoxRight").SetCurrentTool (ToolBox.ToolBoxType.PorteOsmose);
		CreateNum(NumFactory.NumType.BALL, 1, new Vector3(0, 8));
	}

	/// <summary>
	/// Balls of 2, 2, 2 and 3 total 9, as do receptors of 2, 2, 3 and 2.
	/// </summary>
	void Lvl_AdditionBall02(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG5");
		
		CreateNum(NumFactory.NumType.BALL, 2, new Vector3(-6, 7));
		CreateNum(NumFactory.NumType.BALL, 2, new Vector3(6, 7));
		CreateNum(NumFactory.NumType.BALL, 2, new Vector3(0, 13));
		CreateNum(NumFactory.NumType.BALL, 3, new Vector3(0, 10));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-8, rY), "NeededNumb", 2));
		

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-4, rY), "NeededNumb", 2));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (4, rY), "NeededNumb", 3));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (8, rY), "NeededNumb", 2));
	}

	/// <summary>
	/// The 4444 receptor sits 4 higher than the two 4s, and the balls of 4, 4 and 4444 match them
	/// one each.
	/// </summary>
	void Lvl_AdditionBall03(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG5");
		
		CreateNum(NumFactory.NumType.BALL, 4, new Vector3(-6, 7));
		CreateNum(NumFactory.NumType.BALL, 4, new Vector3(6, 7));
		CreateNum(NumFactory.NumType.BALL, 4444, new Vector3(3, 10));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-8, rY + 4), "NeededNumb", 4444));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (0, rY), "NeededNumb", 4));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (8, rY), "NeededNumb", 4));
	}

	/// <summary>
	/// Balls 5 to 9 start at random spots from GetRandomPosForBall, and receptors 5 to 9 run from
	/// left to right.
	/// </summary>
	void Lvl_AdditionBall04(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG5");
		
		CreateNum(NumFactory.NumType.BALL, 5, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 6, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 7, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 8, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 9, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-8, rY), "NeededNumb", 5));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-4, rY), "NeededNumb", 6));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (0, rY), "NeededNumb", 7));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (4, rY), "NeededNumb", 8));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (8, rY), "NeededNumb", 9));
	}

	/// <summary>
	/// One ball of 58 against receptors of 50 and 8.
	/// </summary>
	void Lvl_AdditionBall05(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG5");
		
		DisplayTuto ("Trancher");
		
		CreateNum(NumFactory.NumType.BALL, 58, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-5, rY + 4), "NeededNumb", 50));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (4, rY), "NeededNumb", 8));
	}

	/// <summary>
	/// One ball of 36 against receptors of 30 and 6.
	/// </summary>
	void Lvl_AdditionBall06(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG5");
		
		CreateNum(NumFactory.NumType.BALL, 36, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-5, rY), "NeededNumb", 30));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (4, rY + 4), "NeededNumb", 6));
		
	}

	/// <summary>
	/// Balls of 25 and 89 against receptors of 20, 5, 80 and 9, matching 25 = 20 + 5 and 89 = 80 +
	/// 9.
	/// </summary>
	void Lvl_AdditionBall07(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG5");
		
		CreateNum(NumFactory.NumType.BALL, 25, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 89, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-8, rY + 2), "NeededNumb", 20));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-4, rY), "NeededNumb", 5));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (0, rY + 2), "NeededNumb", 80));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (4, rY), "NeededNumb", 9));
	}

	/// <summary>
	/// One ball of 8236 against 8000, 200, 30 and 6, set in steps from rY + 3 down to rY.
	/// </summary>
	void Lvl_AdditionBall08(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG5");
		
		CreateNum(NumFactory.NumType.BALL, 8236, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-8, rY + 3), "NeededNumb", 8000));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-4, rY + 2), "NeededNumb", 200));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (0, rY + 1), "NeededNumb", 30));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (4, rY), "NeededNumb", 6));
	}

	/// <summary>
	/// One ball of 9999 against 9000, 900, 90 and 9, the last at x 12.
	/// </summary>
	void Lvl_AdditionBall09(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG5");
		
		CreateNum(NumFactory.NumType.BALL, 9999, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-8, rY + 4), "NeededNumb", 9000));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-6, rY + 3), "NeededNumb", 900));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (6, rY + 2), "NeededNumb", 90));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (12, rY + 1), "NeededNumb", 9));
	}

	/// <summary>
	/// Balls of 1 and 1 against a receptor of 2, with BG4.
	/// </summary>
	void Lvl_AdditionBall10(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG4");

		DisplayTuto ("Manger");
		
		CreateNum(NumFactory.NumType.BALL, 1, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 1, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-8, rY + 4), "NeededNumb", 2));
	}
	
	/// <summary>
	/// 2 + 3 = 5, with the receptor far left at x -12.
	/// </summary>
	void Lvl_AdditionBall11(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG4");
		
		DisplayTuto ("Manger et Chercher");
		
		CreateNum(NumFactory.NumType.BALL, 2, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 3, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-12, rY + 4), "NeededNumb", 5));
	}

	/// <summary>
	/// 1 + 2 + 3 + 4 = 10 into one raised receptor.
	/// </summary>
	void Lvl_AdditionBall12(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG4");
		
		CreateNum(NumFactory.NumType.BALL, 1, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 2, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 3, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 4, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (3, rY + 4), "NeededNumb", 10));
	}

	/// <summary>
	/// 5 + 6 + 7 = 18 against receptors of 10 and 8.
	/// </summary>
	void Lvl_AdditionBall13(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG4");
		
		CreateNum(NumFactory.NumType.BALL, 5, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 6, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 7, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-4, rY + 1), "NeededNumb", 10));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (4, rY + 1), "NeededNumb", 8));
	}

	/// <summary>
	/// Seven balls of 10 total 70, the single receptor's need.
	/// </summary>
	void Lvl_AdditionBall14(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG3");
		
		CreateNum(NumFactory.NumType.BALL, 10, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 10, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 10, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 10, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 10, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 10, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 10, GetRandomPosForBall());
		
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-1, rY + 2), "NeededNumb", 70));
	}

	/// <summary>
	/// 5000 + 400 + 30 + 2 = 5432.
	/// </summary>
	void Lvl_AdditionBall15(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG3");
		
		DisplayTuto ("Déposer sur 0");

		CreateNum(NumFactory.NumType.BALL, 5000, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 400, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 30, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 2, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-5, rY + 1), "NeededNumb", 5432));
	}

	/// <summary>
	/// The balls total 9875, as do the receptors of 9070 and 805, which group the place values
	/// differently.
	/// </summary>
	void Lvl_AdditionBall16(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG7");
		
		CreateNum(NumFactory.NumType.BALL, 9000, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 800, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 70, GetRandomPosForBall());
		CreateNum(NumFactory.NumType.BALL, 5, GetRandomPosForBall());
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-5, rY + 4), "NeededNumb", 9070));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (3, rY + 3), "NeededNumb", 805));
	}

	/// <summary>
	/// A block of 9, not a ball, against ball receptors of 5 and 3.
	/// </summary>
	void Lvl_AdditionBall17(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxRight").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PorteOsmose});
		ToolBoxMgr.GetToolBox ("ToolBoxRight").SetCurrentTool (ToolBox.ToolBoxType.PorteOsmose);
	
		CreateNum(NumFactory.NumType.BLOC, new Vector3(0, 2.4f), 9, false);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-8, rY + 4), "NeededNumb", 5));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (6, rY + 4), "NeededNumb", 3));
	}

	/// <summary>
	/// 1234 + 5678 = 6912, with both balls placed at fixed spots.
	/// </summary>
	void Lvl_AdditionBall18(float x = 0)
	{
		Camera.main.orthographicSize = 7;
		SelectBkg("BG1");
		
		CreateNum(NumFactory.NumType.BALL, 1234, new Vector3(2, 10));
		CreateNum(NumFactory.NumType.BALL, 5678, new Vector3(2, 7));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-7, rY + 3), "NeededNumb", 6912));
	}

	/// <summary>
	/// xNum is 1 to 9. A WritingPath shows it while a ball receptor waits for it.
	/// </summary>
	void Lvl_TutoWritingRandom(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Write});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Write);
		
		int xNum = UnityEngine.Random.Range (1, 10);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (7, rY + 4), "NeededNumb", xNum, "TenPow", 0));
		
		GameObject writingPath = (GameObject)Resources.Load("Prefab/WritingPath");
		GameObject writingFillRods =(GameObject)GameObject.Instantiate(writingPath,new Vector3(-1.6f, 9, -7),Quaternion.identity);
		// Concatenating with "" turns the int into the text shown.
		writingFillRods.GetComponent<TextMesh>().text = "" + xNum;
	}

	/// <summary>
	/// The three receptors draw from 1..3, 4..6 and 7..9, so the values always rise from left to
	/// right.
	/// </summary>
	void Lvl_WritingRandomToRods(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Write});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Write);
		ToolBoxMgr.GetToolBox ("ToolBoxRight").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PorteOsmose});
		ToolBoxMgr.GetToolBox ("ToolBoxRight").SetCurrentTool (ToolBox.ToolBoxType.PorteOsmose);
		
		int xNum = UnityEngine.Random.Range (1, 4);
		int yNum = UnityEngine.Random.Range (4, 7);
		int zNum = UnityEngine.Random.Range (7, 10);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (2, rY), "NeededNumb", xNum, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (4, rY), "NeededNumb", yNum, "TenPow", 0));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (6, rY), "NeededNumb", zNum, "TenPow", 0));
	}

	/// <summary>
	/// The megaphone starts at height 30. Blocks of 1 and 2 face a shadowless receptor of 2.
	/// </summary>
	void Lvl_TutoMegaphone(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject leSpeaker = (GameObject)Resources.Load ("Accessoires/Megaphone");
		GameObject.Instantiate (leSpeaker, new Vector3 (x - 3.5f, 30, 0), Quaternion.identity);
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-1, 2.4f),1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-7, 2.4f),2, false);
				
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 2, "TenPow", 0, "ShowShadow", false));
		
		DisplayTuto ("TBD: Receptor Audio");
	}

	/// <summary>
	/// Blocks 1 + 2 = 3 against a receptor of 3.
	/// </summary>
	void Lvl_TutoMegaphone02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject leSpeaker = (GameObject)Resources.Load ("Accessoires/Megaphone");
		GameObject.Instantiate (leSpeaker, new Vector3 (x - 3.5f, 30, 0), Quaternion.identity);
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-7, 2.4f),1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-2, 2.4f),2, false);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 3, "TenPow", 0, "ShowShadow", false));
		
		DisplayTuto ("TBD: Receptor Audio");
	}

	/// <summary>
	/// Ball receptors 5 to 8, spaced 2.5 apart, with Block on the left and PorteOsmose on the
	/// right.
	/// </summary>
	void Lvl_OrderingInf10AllRep01(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Block});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Block);
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetBouchonState (false, true, true, true);
		ToolBoxMgr.GetToolBox ("ToolBoxRight").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PorteOsmose});
		ToolBoxMgr.GetToolBox ("ToolBoxRight").SetCurrentTool (ToolBox.ToolBoxType.PorteOsmose);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (0.5f, rY + 2), "NeededNumb", 5));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (3, rY + 2), "NeededNumb", 6));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (5.5f, rY + 2), "NeededNumb", 7));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (8, rY + 2), "NeededNumb", 8));
	}

	/// <summary>
	/// Ball receptors 1 to 7, spaced 2.5 apart from x -8, with Write as the only tool.
	/// </summary>
	void Lvl_OrderingInf10AllRep02(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Write});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Write);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-8, rY + 1), "NeededNumb", 1));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-5.5f, rY + 1), "NeededNumb", 2));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-3, rY + 1), "NeededNumb", 3));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-0.5f, rY + 1), "NeededNumb", 4));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (2, rY + 1), "NeededNumb", 5));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (4.5f, rY + 1), "NeededNumb", 6));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (7, rY + 1), "NeededNumb", 7));
	}

	/// <summary>
	/// xNum is 10 to 20. Index 0 of its digit array is shown at x -1.6 and index 1 further left at
	/// -3.6, the same right-to-left digit order the addition builders use.
	/// </summary>
	void Lvl_TutoWritingRandomWithPaths_UpTo20(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Write});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Write);
		
		int xNum = UnityEngine.Random.Range (10, 21);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (7, rY + 4), "NeededNumb", xNum));

		GameObject writingPath = (GameObject)Resources.Load("Prefab/WritingPath");
		GameObject writingFillBalls1 =(GameObject)GameObject.Instantiate(writingPath,new Vector3(-1.6f, 9, -7),Quaternion.identity);
		writingFillBalls1.GetComponent<TextMesh>().text = "" + MathUtil.GetArrayFromNumber(xNum)[0];
		
		GameObject writingFillBalls2 =(GameObject)GameObject.Instantiate(writingPath,new Vector3(-3.6f, 9, -7),Quaternion.identity);
		writingFillBalls2.GetComponent<TextMesh>().text = "" + MathUtil.GetArrayFromNumber(xNum)[1];
	}

	/// <summary>
	/// Same random 10..20 ball target without the digit paths.
	/// </summary>
	void Lvl_TutoWritingRandomWithoutPaths_UpTo20(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Write});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.Write);
		
		int xNum = UnityEngine.Random.Range (10, 21);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (7, rY + 4), "NeededNumb", xNum));
	}

	/// <summary>
	/// randomStarter is 8 to 17. The balls take the four values counting up from it at random
	/// spots, and the receptors take the same values from left to right. Example: starter 12 gives
	/// 12, 13, 14 and 15.
	/// </summary>
	void Lvl_Ordering01_UpTo20(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		
		int randomStarter = UnityEngine.Random.Range (8, 18);

		for (int i = 0; i < 4; i++)
		{
			CreateNum(NumFactory.NumType.BALL, randomStarter + i, GetRandomPosForBall());
		}
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-2, rY), "NeededNumb", randomStarter));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (1, rY), "NeededNumb", randomStarter + 1));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (4, rY), "NeededNumb", randomStarter + 2));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (7, rY), "NeededNumb", randomStarter + 3));
	}

	/// <summary>
	/// Flame-ball versions of the rod additions, using the same operand pairs.
	/// </summary>
	void Lvl_VerticallyWrittenAdditionBalls(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (3, 4, 7);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls02(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (15, 22, 37);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls03(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (6, 6, 12);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls04(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (9, 4, 13);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls05(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (275, 414, 689);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls06(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (18, 24, 42);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls07(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (27, 55, 82);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls08(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (5613, 2281, 7894);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls09(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (2222, 6666, 8888);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls10(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (88, 2, 90);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls11(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (999, 1, 1000);
	}
	
	void Lvl_VerticallyWrittenAdditionBalls12(float x = 0)
	{
		CreateLvlStructuredAdditionWithFlameBalls (4538, 2595, 7133);
	}
	
	/// <summary>
	/// r is 2 to 8 and c is 1 to r - 1, so the operands c and r - c are both at least 1 and sum to
	/// r. Example: r = 7 and c = 3 give 3 + 4 = 7.
	/// </summary>
	void Lvl_AdditionVerticallyWritten_1Simple(float x = 0)
		{
		SetDefaultTemplateLargeConfig ();

		SceneZoom.Instance.MaxSize = 30;
		SceneZoom.Instance.m_askSwitch = true;

		
		int r = UnityEngine.Random.Range (2, 9);
		int c = UnityEngine.Random.Range (1, r);

		CreateLvlStructuredAddition (c, r - c, r, false);
		}
	
	/// <summary>
	/// Builds each digit column like the one-digit case, so no column sum passes 8 and no carry
	/// occurs. Example: r1 = 5, c1 = 2, r0 = 7 and c0 = 4 give 24 + 33 = 57.
	/// </summary>
	void Lvl_AdditionVerticallyWritten_2Simple(float x = 0)
	{
		int r0 = UnityEngine.Random.Range (2, 9);
		int c0 = UnityEngine.Random.Range (1, r0);
		int r1 = UnityEngine.Random.Range (2, 9);
		int c1 = UnityEngine.Random.Range (1, r1);
		
		CreateLvlStructuredAddition (c1 * 10 + c0, (r1 - c1) * 10 + (r0 - c0), r1 * 10 + r0, false);
	}
	
	/// <summary>
	/// Three such columns, so the result is at most 888.
	/// </summary>
	void Lvl_AdditionVerticallyWritten_3Simple(float x = 0)
	{
		int r0 = UnityEngine.Random.Range (2, 9);
		int c0 = UnityEngine.Random.Range (1, r0);
		int r1 = UnityEngine.Random.Range (2, 9);
		int c1 = UnityEngine.Random.Range (1, r1);
		int r2 = UnityEngine.Random.Range (2, 9);
		int c2 = UnityEngine.Random.Range (1, r2);
		
		CreateLvlStructuredAddition (c2 * 100 + c1 * 10 + c0, (r2 - c2) * 100 + (r1 - c1) * 10 + (r0 - c0), r2 * 100 + r1 * 10 + r0, false);
	}
	
	/// <summary>
	/// r is 10 to 18, and c runs from r / 2 (integer division) to 9, so both operands are single
	/// digits and the sum crosses ten. Example: r = 15 gives c from 7 to 9 and the other operand
	/// from 8 to 6.
	/// </summary>
	void Lvl_AdditionVerticallyWritten_1Complex(float x = 0)
	{
		int r = UnityEngine.Random.Range (10, 19);
		int c = UnityEngine.Random.Range (r / 2, 10);
		
		CreateLvlStructuredAddition (c, r - c, r, false);
	}
	
	/// <summary>
	/// Column sums of 10 to 18 are packed as r1 * 10 + r0, so the result carries. Example: r1 = 12,
	/// c1 = 7, r0 = 15 and c0 = 8 give 78 + 57 = 135.
	/// </summary>
	void Lvl_AdditionVerticallyWritten_2Complex(float x = 0)
	{
		int r0 = UnityEngine.Random.Range (10, 19);
		int c0 = UnityEngine.Random.Range (r0 / 2, 10);
		int r1 = UnityEngine.Random.Range (10, 19);
		int c1 = UnityEngine.Random.Range (r1 / 2, 10);
		
		CreateLvlStructuredAddition (c1 * 10 + c0, (r1 - c1) * 10 + (r0 - c0), r1 * 10 + r0, false);
	}
	
	/// <summary>
	/// Three carrying columns packed the same way.
	/// </summary>
	void Lvl_AdditionVerticallyWritten_3Complex(float x = 0)
	{
		int r0 = UnityEngine.Random.Range (10, 19);
		int c0 = UnityEngine.Random.Range (r0 / 2, 10);
		int r1 = UnityEngine.Random.Range (10, 19);
		int c1 = UnityEngine.Random.Range (r1 / 2, 10);
		int r2 = UnityEngine.Random.Range (10, 19);
		int c2 = UnityEngine.Random.Range (r2 / 2, 10);
		
		CreateLvlStructuredAddition (c2 * 100 + c1 * 10 + c0, (r2 - c2) * 100 + (r1 - c1) * 10 + (r0 - c0), r2 * 100 + r1 * 10 + r0, false);
	}
	
	/// <summary>
	/// The receptor needs 3, matching the three blubB props; ball mode is off on the Cardinette.
	/// </summary>
	void Lvl_Cardinality01(float x = 0)
	{
		SetDefaultTemplateLargeConfig ();
		
		GameObject Red = (GameObject)Resources.Load ("Prefab/Cardinette");
		GameObject MonoRedCardinette = (GameObject)GameObject.Instantiate (Red, new Vector3 (8, 0.5f, 2), Quaternion.identity);
		MonoRedCardinette.GetComponent<CardiScript> ().m_ModeBall = false;
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 3, "TenPow", 0, "ShowShadow", false));
		
		GameObject prefab;
		for (int i = 0; i < 3; i++) {
			prefab = (GameObject)Resources.Load ("Prefab/Item/blubB0" + UnityEngine.Random.Range (1, 10) + "_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range (0f, 5f), UnityEngine.Random.Range (10f, 14f), 0), Quaternion.identity);
		}
		
		DisplayTuto ("Nb Blue Stones?");
	}
	
	/// <summary>
	/// Three blubB and five blubR props; the receptor needs 5, the blubR count.
	/// </summary>
	void Lvl_Cardinality02(float x = 0)
	{
		SetDefaultTemplateLargeConfig ();
		
		GameObject.Find ("Min").transform.position = new Vector3 (-10, 0);
		GameObject.Find ("Max").transform.position = new Vector3 (10, 30);
		
		GameObject Red = (GameObject)Resources.Load ("Prefab/Cardinette");
		GameObject MonoRedCardinette = (GameObject)GameObject.Instantiate (Red, new Vector3 (8, 0.5f, 2), Quaternion.identity);
		MonoRedCardinette.GetComponent<CardiScript> ().m_ModeBall = false;
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 5, "TenPow", 0, "ShowShadow", false));
		
		GameObject prefab;
		for (int i = 0; i < 3; i++) {
			prefab = (GameObject)Resources.Load ("Prefab/Item/blubB0" + UnityEngine.Random.Range (1, 10) + "_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range (0f, 5f), UnityEngine.Random.Range (10f, 14f), 0), Quaternion.identity);
		}
		
		for (int i = 0; i < 5; i++) {
			prefab = (GameObject)Resources.Load ("Prefab/Item/blubR0" + UnityEngine.Random.Range (1, 10) + "_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range (0f, 5f), UnityEngine.Random.Range (10f, 14f), 0), Quaternion.identity);
		}
		
		DisplayTuto ("Nb Red Stones?");
	}
	
	/// <summary>
	/// Five blubV and seven blubB props, with PipeRod instead of a Cardinette; the receptor needs
	/// 5, the blubV count.
	/// </summary>
	void Lvl_CardinalityWithoutCountingTool(float x = 0)
	{
		SetDefaultTemplateLargeConfig ();
		
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PipeRod});
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetCurrentTool (ToolBox.ToolBoxType.PipeRod);
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 5, "TenPow", 0, "ShowShadow", false));
		
		GameObject prefab;
		for (int i = 0; i < 5; i++) {
			prefab = (GameObject)Resources.Load ("Prefab/Item/blubV0" + UnityEngine.Random.Range (1, 10) + "_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range (0f, 5f), UnityEngine.Random.Range (10f, 14f), 0), Quaternion.identity);
		}
		for (int i = 0; i < 7; i++) {
			prefab = (GameObject)Resources.Load ("Prefab/Item/blubB0" + UnityEngine.Random.Range (1, 10) + "_Props");
			GameObject.Instantiate (prefab, new Vector3(UnityEngine.Random.Range (0f, 5f), UnityEngine.Random.Range (10f, 14f), 0), Quaternion.identity);
		}
		
		DisplayTuto ("Nb Green Stones?");
	}
	
	/// <summary>
	/// A receptor of 3 at x + 1 and a block of 3 at x - 3, both at height rY. It does not call a
	/// template config.
	/// </summary>
	public void Lvl_Pyramid_1_1(float x)
	{
		Camera.main.orthographicSize = 7;

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (x + 1, rY), "NeededNumb", 3, "TenPow", 0));

		CreateNum(NumFactory.NumType.BLOC, new Vector3(x - 3, rY), 3, false);
	}
	
	/// <summary>
	/// Each fight level appends elements to the current wave and launches it. Only this first one
	/// resets the left tool box, to Block and Write.
	/// </summary>
	void Lvl_Fighting001_01(float x = 0)
	{
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").SetBouchonState (true, true, true, true);
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.Block,ToolBox.ToolBoxType.Write});
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		// One block element of 3 at (10, rY), speed 0.5, with GoForwardAndStop.
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 3, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForwardAndStop));
		
		waveTmp.Launch();
	}

	void Lvl_Fighting001_02(float x = 0)
	{
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 4, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForwardAndStop));
		
		waveTmp.Launch();
	}

	/// <summary>
	/// Value 2, with GoForward instead of stopping.
	/// </summary>
	void Lvl_Fighting001_03(float x = 0)
	{
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 2, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
	
		waveTmp.Launch();
	}

	/// <summary>
	/// A block of 5 is spawned to match the wave's 5.
	/// </summary>
	void Lvl_Fighting002_01(float x = 0)
	{
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 5, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.Launch();
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-7, 2.4f), 5, false);
	}

	/// <summary>
	/// Elements of 7 then 3, with first arguments 0 and 2; the blocks of 3 and 7 match them.
	/// </summary>
	void Lvl_Fighting002_02(float x = 0)
	{
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 7, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.m_LElement.Add (new WaveElement(2, WaveType.Block, 3, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		
		waveTmp.Launch();
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-7, 2.4f), 3, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-4, 2.4f), 7, false);
	}

	void Lvl_Fighting002_03(float x = 0)
	{
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 8, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.Launch();
	}
	
	/// <summary>
	/// Three elements, 2, 3 and 5, with first arguments 0, 4 and 6, and no starting blocks.
	/// </summary>
	void Lvl_Fighting003_01(float x = 0)
	{
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 2, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.m_LElement.Add (new WaveElement(4, WaveType.Block, 3, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.m_LElement.Add (new WaveElement(6, WaveType.Block, 5, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.Launch();
	}
	
	/// <summary>
	/// Three 9s against blocks of 5 and 4, which together make one 9.
	/// </summary>
	void Lvl_Fighting004_01(float x = 0)
	{
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 9, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.m_LElement.Add (new WaveElement(3, WaveType.Block, 9, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.m_LElement.Add (new WaveElement(6, WaveType.Block, 9, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.Launch();
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-7 , 2.4f), 5, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-4, 2.4f), 4, false);
	}

	/// <summary>
	/// Elements of 4, 4 and 8, the last with GoForwardAndStop, against blocks of 5 and 4.
	/// </summary>
	void Lvl_Fighting004_02(float x = 0)
	{
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 4, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.m_LElement.Add (new WaveElement(1, WaveType.Block, 4, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.m_LElement.Add (new WaveElement(2, WaveType.Block, 8, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForwardAndStop));

		waveTmp.Launch();
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-7 , 2.4f), 5, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-4, 2.4f), 4, false);
	}

	/// <summary>
	/// Seven 5s then a 1; the element with first argument 3 moves at twice the speed.
	/// </summary>
	void Lvl_Fighting005_01(float x = 0)
	{
		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 5, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(1, WaveType.Block, 5, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(2, WaveType.Block, 5, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(3, WaveType.Block, 5, posTmp, speedTmp*2, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(4, WaveType.Block, 5, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(5, WaveType.Block, 5, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(6, WaveType.Block, 5, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(7, WaveType.Block, 1, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.Launch();
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(-7 , 2.4f), 8, false);
	}

	/// <summary>
	/// A Porte prefab at (-4, 6.5) and a ball element of 2 starting at rY + 9.
	/// </summary>
	void Lvl_Fighting006_01(float x = 0)
	{
		GameObject porte = (GameObject)Resources.Load("Porte");
		GameObject.Instantiate (porte, new Vector3 (-4, 6.5f), Quaternion.identity);

		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY + 9);
		float speedTmp = 0.5f;
		
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Ball, 2, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForwardAndStop));

		waveTmp.Launch();
	}

	/// <summary>
	/// Two block elements at rY, then a ball element at rY + 9.
	/// </summary>
	void Lvl_Fighting006_02(float x = 0)
	{
		GameObject porte = (GameObject)Resources.Load("Porte");
		GameObject.Instantiate (porte, new Vector3 (-4, 6.5f), Quaternion.identity);

		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY);
		Vector3 posTmp2 = new Vector3 (10, rY + 9);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Block, 3, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(3, WaveType.Block, 3, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(6, WaveType.Ball, 3, posTmp2, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.Launch();
	}

	/// <summary>
	/// Ball elements of 6, 7 and 3 at rY + 9, and a block of 8.
	/// </summary>
	void Lvl_Fighting006_03(float x = 0)
	{
		GameObject porte = (GameObject)Resources.Load("Porte");
		GameObject.Instantiate (porte, new Vector3 (-4, 6.5f), Quaternion.identity);

		ZombieWave waveTmp = ZombieWaveManager.Instance.m_Current;
		Vector3 posTmp = new Vector3 (10, rY + 9);
		float speedTmp = 0.5f;
		waveTmp.m_LElement.Add (new WaveElement(0, WaveType.Ball, 6, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(4, WaveType.Ball, 7, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));
		
		waveTmp.m_LElement.Add (new WaveElement(8, WaveType.Ball, 3, posTmp, speedTmp, AntiNumbScript.AntiNumbBehaviour.GoForward));

		waveTmp.Launch();

		CreateNum(NumFactory.NumType.BLOC, new Vector3(-4 , 2.4f), 8, false);
	}

	/// <summary>
	/// The one builder that looks up m_NSDS itself, before CreateNum reads it. Five blocks sit
	/// around x, and movable bricks are placed 60 to 66 left of x.
	/// </summary>
	public void Lvl_World_Test00(float x)
	{
		Camera.main.orthographicSize = 7;
		
		m_NSDS = GameObject.FindObjectOfType<NumSceneDirectoryServices>();
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(x - 3,5),1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(x - 4,5),2, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(x - 5.5f,5),3, false);
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(x + 3,5),7, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(x + 5,5),9, false);
		
		GameObject brique_01 = (GameObject)Resources.Load("Prefab/Item/brique_01_Movable");
		GameObject brique_02 = (GameObject)Resources.Load("Prefab/Item/brique_02_Movable");
		GameObject brique_03 = (GameObject)Resources.Load("Prefab/Item/brique_03_Movable");
		GameObject brique_04 = (GameObject)Resources.Load("Prefab/Item/brique_04_Movable");
		GameObject brique_14 = (GameObject)Resources.Load("Prefab/Item/brique_14_Movable");
		GameObject.Instantiate (brique_01, new Vector3(x - 60, 6), Quaternion.identity);
		GameObject.Instantiate (brique_02, new Vector3(x - 62, 6), Quaternion.identity);
		GameObject.Instantiate (brique_03, new Vector3(x - 62, 10), Quaternion.identity);
		GameObject.Instantiate (brique_04, new Vector3(x - 66, 6), Quaternion.identity);
		GameObject.Instantiate (brique_14, new Vector3(x - 66, 10), Quaternion.identity);
	}
		
		/// <summary>
		/// The helper plays eat, and blocks 1 and 3 total the receptor's 4.
		/// </summary>
		void Lvl_TeacherTuto_Eating(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f, 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;//!!! For BIG HARD CODED animation
		leTrouTaupe.transform.localScale = Vector3.one;//!!! For BIG HARD CODED animation
		leTrouTaupe.GetComponent<TutoSelection>().Select("eat");
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7, rY), "NeededNumb", 4, "TenPow", 0));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(1, 2.4f), 1, false);
		CreateNum(NumFactory.NumType.BLOC, new Vector3(3.5f, 2.4f), 3, false);
	}
	
	/// <summary>
	/// A block of 10 against receptors of 2, 3 and 5.
	/// </summary>
	void Lvl_TeacherTuto_Slicing(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f, 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;//!!! For BIG HARD CODED animation
		leTrouTaupe.transform.localScale = Vector3.one;//!!! For BIG HARD CODED animation
		leTrouTaupe.GetComponent<TutoSelection>().Select("slice");
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (0, rY), "NeededNumb", 2, "TenPow", 0));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (2, rY), "NeededNumb", 3, "TenPow", 0));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (4, rY), "NeededNumb", 5, "TenPow", 0));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(7, 2.4f), 10, false);
	}

	/// <summary>
	/// Large bounds are set, then Min is moved to (-2, 0). The receptor at x 11.5 lies right of the
	/// -10..10 range that the large config sets.
	/// </summary>
	void Lvl_TeacherTuto_Scrolling(float x = 0)
	{
		SetDefaultTemplateLargeConfig ();
		
		GameObject.Find ("Min").transform.position = new Vector3 (-2, 0);
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f, 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;//!!! For BIG HARD CODED animation
		leTrouTaupe.transform.localScale = Vector3.one;//!!! For BIG HARD CODED animation
		leTrouTaupe.GetComponent<TutoSelection>().Select("scroll");
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (11.5f, rY), "NeededNumb", 1, "TenPow", 0));

		CreateNum(NumFactory.NumType.BLOC, new Vector3(1, 2.4f), 1, false);
		
		DisplayTuto ("<size=75>On Computer, Use Right Click</size>");
	}

	/// <summary>
	/// A ball of 1 at (2, 7) and a ball receptor of 1, with no helper.
	/// </summary>
	void Lvl_TeacherTuto_BallsMoving(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		CreateNum(NumFactory.NumType.BALL, 1, new Vector3(2, 7));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (8, rY), "NeededNumb", 1));
	}
	
	/// <summary>
	/// Balls 4 + 2 = 6 against one receptor; the helper plays osmosEat.
	/// </summary>
	void Lvl_TeacherTuto_BallsEating(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f , 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;
		leTrouTaupe.transform.localScale = Vector3.one;
		leTrouTaupe.GetComponent<TutoSelection>().Select("osmosEat");
		
		CreateNum(NumFactory.NumType.BALL, 4, new Vector3(1, 10));
		CreateNum(NumFactory.NumType.BALL, 2, new Vector3(3, 8));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (8, rY), "NeededNumb", 6));
	}
	
	/// <summary>
	/// One ball of 4 against receptors of 1 and 3.
	/// </summary>
	void Lvl_TeacherTuto_BallsVomiting(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f, 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;
		leTrouTaupe.transform.localScale = Vector3.one;
		leTrouTaupe.GetComponent<TutoSelection>().Select("osmosVomir");
	
		CreateNum(NumFactory.NumType.BALL, 4, new Vector3(4, 10));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (8, rY), "NeededNumb", 1));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (5, rY), "NeededNumb", 3));
	}
	
	/// <summary>
	/// Balls 10 + 3 = 13, the receptor's need.
	/// </summary>
	void Lvl_TeacherTuto_BallsSticking(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f, 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;
		leTrouTaupe.transform.localScale = Vector3.one;
		leTrouTaupe.GetComponent<TutoSelection>().Select("osmosAttacher");
		
		CreateNum(NumFactory.NumType.BALL, 10, new Vector3(1, 7));
		CreateNum(NumFactory.NumType.BALL, 3, new Vector3(3, 10));
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (7, rY), "NeededNumb", 13));
	}

	/// <summary>
	/// A ball of 13 against receptors of 10 and 3.
	/// </summary>
	void Lvl_TeacherTuto_BallsSlicing(float x = 0)
	{
		SetDefaultTemplateMediumConfig ();
		GameObject TrouTaupe = (GameObject)Resources.Load("Prefab/TrouTaupe");
		GameObject leTrouTaupe =(GameObject)GameObject.Instantiate(TrouTaupe,new Vector3(-7.5f, 0.5f, 0),Quaternion.identity);
		leTrouTaupe.transform.parent = GameObject.Find ("/World").transform;
		leTrouTaupe.transform.localScale = Vector3.one;
		leTrouTaupe.GetComponent<TutoSelection>().Select("osmosSlice");
		
		CreateNum(NumFactory.NumType.BALL, 13, new Vector3(2.5f, 10));
		
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (5, rY), "NeededNumb", 10));

		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (8, rY), "NeededNumb", 3));
	}
	
	/// <summary>
	/// Places Block3 at x, height 5, with camera size 7.
	/// </summary>
	public void Lvl_World_Trampoline(float x)
	{
		Camera.main.orthographicSize = 7;
		GameObject block3 = (GameObject)Resources.Load("Prefab/Block/10/Block3");
		GameObject.Instantiate (block3, new Vector3(x, 5f), Quaternion.identity);
	}

	/// <summary>
	/// The left tool box gets PipeRod, Block, Ball and Write, and the right one gets PorteOsmose
	/// and Trash. Min and Max are set to (-10, 0) and (10, 30).
	/// </summary>
	void SetDefaultSandBoxConfig()
	{
		ToolBoxMgr.GetToolBox ("ToolBoxLeft").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PipeRod, ToolBox.ToolBoxType.Block, ToolBox.ToolBoxType.Ball, ToolBox.ToolBoxType.Write});
		ToolBoxMgr.GetToolBox ("ToolBoxRight").InitTools (new ToolBox.ToolBoxType[]{ ToolBox.ToolBoxType.PorteOsmose, ToolBox.ToolBoxType.Trash});
		
		GameObject.Find ("Min").transform.position = new Vector3 (-10, 0);
		GameObject.Find ("Max").transform.position = new Vector3 (10, 30);
	}
	
	/// <summary>
	/// Min and Max both get x 0, leaving only a vertical span, and the camera's Zoom child is
	/// switched off.
	/// </summary>
	void SetDefaultTemplateMediumConfig()
	{
		GameObject.Find ("Min").transform.position = new Vector3 (0, 0);
		GameObject.Find ("Max").transform.position = new Vector3 (0, 30);

		Camera.main.transform.FindChild ("Zoom").gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Same bounds as the sandbox, without touching the tools or the zoom.
	/// </summary>
	void SetDefaultTemplateLargeConfig()
	{
		GameObject.Find ("Min").transform.position = new Vector3 (-10, 0);
		GameObject.Find ("Max").transform.position = new Vector3 (10, 30);
	}
	
	/// <summary>
	/// A receptor of 1 at (7, rY) and a block of 1 at (5.5, 2.4) next to it.
	/// </summary>
	void SetNextButton()
	{
		m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
		                                                                      .SetAttributes("Position", new Vector3 (7 + 0, rY), "NeededNumb", 1, "TenPow", 0));
		
		CreateNum(NumFactory.NumType.BLOC, new Vector3(5.5f + 0, 2.4f), 1, false);
	}
	
	/// <summary>
	/// Lays out i + j = result in columns, reading each digit array with index k as the 10^k digit.
	/// Result digits become receptors at x 7.3, 2.3, -3.7 and -8.7. The digits of i become blocks
	/// at height 13 and those of j at height 23, each row running right to left, and zero digits
	/// spawn nothing. Example: 275 + 414 = 689 gives receptors 9, 8 and 6, blocks 5, 7, 2 below and
	/// 4, 1, 4 above.
	/// </summary>
	void CreateLvlStructuredAddition (int i, int j, int result, bool help)
	{
		// Zoom limit 15 with m_askSwitch on. The bounds reach height 40, above the operand row at
		// 23.
		SceneZoom.Instance.MaxSize = 15;
		SceneZoom.Instance.m_askSwitch = true;

		GameObject.Find ("Min").transform.position = new Vector3 (-10, 0);
		GameObject.Find ("Max").transform.position = new Vector3 (10, 40);
		
		SelectBkg("BG6");
		
		int[] numTab = MathUtil.GetArrayFromNumber(result);
		// Index 0 is read without a length check, so the array must hold at least one entry; the
		// higher indexes are guarded by Length.
		if(numTab[0] != 0)
		{
			// Receptors need the bare digit at TenPow 0, not its place value; help turns
			// ShowShadow on.
			m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
			                           .SetAttributes("Position", new Vector3 (7.3f, rY), "NeededNumb", numTab[0], "TenPow", 0, "ShowShadow", help));
		}
		if(numTab.Length > 1 && numTab[1] != 0)
		{
			m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
			                           .SetAttributes("Position", new Vector3 (2.3f, rY), "NeededNumb", numTab[1], "TenPow", 0, "ShowShadow", help));
		}
		if(numTab.Length > 2 && numTab[2] != 0)
		{
			m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
			                           .SetAttributes("Position", new Vector3 (-3.7f, rY), "NeededNumb", numTab[2], "TenPow", 0, "ShowShadow", help));
		}
		if(numTab.Length > 3 && numTab[3] != 0)
		{
			m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
			                           .SetAttributes("Position", new Vector3 (-8.7f, rY), "NeededNumb", numTab[3], "TenPow", 0, "ShowShadow", help));
		}

		// Two wide bars at heights 12 and 22 sit under the operand rows, and two bars cross at
		// (-15, 16).
		GameObject PlaneBlanc1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		PlaneBlanc1.transform.position = new Vector3 (0, 12f);
		PlaneBlanc1.transform.localScale = new Vector3(20, 0.5f , 1);
		
		GameObject PlaneBlanc2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		PlaneBlanc2.transform.position = new Vector3 (0, 22f);
		PlaneBlanc2.transform.localScale = new Vector3(20, 0.5f , 1);
		
		GameObject PlaneBlanc3 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		PlaneBlanc3.transform.position = new Vector3 (-15, 16);
		PlaneBlanc3.transform.localScale = new Vector3(2, 0.5f , 1);
		
		GameObject PlaneBlanc4 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		PlaneBlanc4.transform.position = new Vector3 (-15, 16);
		PlaneBlanc4.transform.localScale = new Vector3(0.5f, 2 , 1);
		
		numTab = MathUtil.GetArrayFromNumber(i);
		if(numTab[0] != 0)
		{
			// The units block is unfolded. Higher digits pass _TenPow true, which for a single
			// digit sets Fold with TenPower 0.
			CreateNum(NumFactory.NumType.BLOC, new Vector3(7.5f, 13), numTab[0], false);
		}
		if(numTab.Length > 1 && numTab[1] != 0)
		{
			CreateNum(NumFactory.NumType.BLOC, new Vector3(3, 13), numTab[1], true);
		}
		if(numTab.Length > 2 && numTab[2] != 0)
		{
			CreateNum(NumFactory.NumType.BLOC, new Vector3(-3, 13), numTab[2], true);
		}
		if(numTab.Length > 3 && numTab[3] != 0)
		{
			CreateNum(NumFactory.NumType.BLOC, new Vector3(-7.5f, 13), numTab[3], true);
		}

		numTab = MathUtil.GetArrayFromNumber(j);
		if(numTab[0] != 0)
		{
			CreateNum(NumFactory.NumType.BLOC, new Vector3(7.5f, 23), numTab[0], false);
		}
		if(numTab.Length > 1 && numTab[1] != 0)
		{
			CreateNum(NumFactory.NumType.BLOC, new Vector3(3, 23), numTab[1], true);
		}
		if(numTab.Length > 2 && numTab[2] != 0)
		{
			CreateNum(NumFactory.NumType.BLOC, new Vector3(-3, 23), numTab[2], true);
		}
		if(numTab.Length > 3 && numTab[3] != 0)
		{
			CreateNum(NumFactory.NumType.BLOC, new Vector3(-7.5f, 23), numTab[3], true);
		}
	}
	
	/// <summary>
	/// Ball version of the column layout, where values carry their place value: a tens digit of 3
	/// becomes 30. Receptors for the result sit at x 6, 2, -2 and -6, with TenPow equal to the
	/// place. The balls of i are at height 6 and those of j at 10, from x 6 leftward. Example 1234
	/// + 4921 = 6155: receptors 5, 50, 100 and 6000; balls 4, 30, 200, 1000 and 1, 20, 900, 4000.
	/// </summary>
	void CreateLvlStructuredAdditionWithFlameBalls (int i, int j, int result)
	{
		Camera.main.orthographicSize = 7;
		
		SelectBkg("BG5");
		
		int[] numTab = MathUtil.GetArrayFromNumber(result);
		if(numTab[0] != 0)
		{
			m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
			                           .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (6, rY), "NeededNumb", numTab[0]));
		}
		if(numTab.Length > 1 && numTab[1] != 0)
		{
			m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
			                           .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (2, rY), "NeededNumb", numTab[1] * 10, "TenPow", 1));
		}
		if(numTab.Length > 2 && numTab[2] != 0)
		{
			m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
			                           .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-2, rY), "NeededNumb", numTab[2] * 100, "TenPow", 2));
		}
		if(numTab.Length > 3 && numTab[3] != 0)
		{
			m_NSDS.m_DesignFactory.FindOrInstantiate (new ReceptorConfig ()
			                           .SetAttributes("RType", (int)ReceptorBase.ReceptorType.BALL, "Position", new Vector3 (-6, rY), "NeededNumb", numTab[3] * 1000, "TenPow", 3));
		}

		numTab = MathUtil.GetArrayFromNumber(i);
		if(numTab[0] != 0)
		{
			// _TenPow is true for every ball, so TenPower follows the digits of the value: 30
			// gives 1 and 200 gives 2.
			CreateNum(NumFactory.NumType.BALL, numTab[0], new Vector3(6, 6), true);
		}
		if(numTab.Length > 1 && numTab[1] != 0)
		{
			CreateNum(NumFactory.NumType.BALL, numTab[1] * 10, new Vector3(3, 6), true);
		}
		if(numTab.Length > 2 && numTab[2] != 0)
		{
			CreateNum(NumFactory.NumType.BALL, numTab[2] * 100, new Vector3(0, 6), true);
		}
		if(numTab.Length > 3 && numTab[3] != 0)
		{
			CreateNum(NumFactory.NumType.BALL, numTab[3] * 1000, new Vector3(-3, 6), true);
		}

		numTab = MathUtil.GetArrayFromNumber(j);
		if(numTab[0] != 0)
		{
			CreateNum(NumFactory.NumType.BALL, numTab[0], new Vector3(6, 10), true);
		}
		if(numTab.Length > 1 && numTab[1] != 0)
		{
			CreateNum(NumFactory.NumType.BALL, numTab[1] * 10, new Vector3(3, 10), true);
		}
		if(numTab.Length > 2 && numTab[2] != 0)
		{
			CreateNum(NumFactory.NumType.BALL, numTab[2] * 100, new Vector3(0, 10), true);
		}
		if(numTab.Length > 3 && numTab[3] != 0)
		{
			CreateNum(NumFactory.NumType.BALL, numTab[3] * 1000, new Vector3(-3, 10), true);
		}
	}
	
	/// <summary>
	/// The float Random.Range includes both ends: x runs from -5 to 8, y from 5 to 12, and z is 0.
	/// </summary>
	Vector3 GetRandomPosForBall()
	{
		return new Vector3(UnityEngine.Random.Range(-5f, 8f), UnityEngine.Random.Range(5f, 12f));
	}

	/// <summary>
	/// Turns BG1 off, then turns bkgName on, so passing BG1 leaves it visible; other backgrounds
	/// are left as they are. Each Find result is tested through Unity's implicit bool before use.
	/// </summary>
	void SelectBkg(string bkgName)
	{
		if (GameObject.Find("BG1"))
			GameObject.Find("BG1").GetComponent<MeshRenderer>().GetComponent<Renderer>().enabled = false;
		if (GameObject.Find(bkgName))
			GameObject.Find(bkgName).GetComponent<MeshRenderer>().GetComponent<Renderer>().enabled = true;
	}

	/// <summary>
	/// Sets the text on the scene's GUI_Text mesh; callers may pass rich-text size tags.
	/// </summary>
	void DisplayTuto(string txt)
	{
		GameObject guiText = GameObject.Find("GUI_Text");
		TextMesh textMesh = guiText.GetComponent<TextMesh>();
		textMesh.text = txt;
	}
}
