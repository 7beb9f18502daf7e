/*
 * Fills the level menu catalogue in display order. Each Add call takes the next index, so this
 * sequence decides every item's index, and reordering it changes which item a stored Index points
 * at. Titles, top-level levels, the scene and every folder item go under "ALL". A level passed a
 * folder name goes into that folder's list, and the string must match the AddFolder name exactly,
 * or the level lands in a list that no folder item names.
 */
using UnityEngine;

public partial class LevelGenerator
{
	#region Order
	/// <summary>
	/// Called first from the constructor. Titles mark the sections, and AddTitle(string.Empty) adds
	/// a blank entry between them; these count as items and take indexes too.
	/// </summary>
	public void Order()
	{
		#region SANDBOXES
		// Index 0 is this title, since idx starts at 0 and nothing is added before it.
		AddTitle("SANDBOXES");
		
		AddLevel (Lvl_Sandbox);
		AddLevel (Lvl_Sandbox_CardinalityRods);
		AddLevel (Lvl_Sandbox_CardinalityBalls);
		AddLevel (Lvl_Sandbox_NamingTool);
		AddLevel (Lvl_Sandbox_PositionTool);
		AddLevel (Lvl_Sandbox_MultiplicationTool);
		AddLevel (Lvl_CookieIsland);
		// A scene item holds only a name, so IsItemALevel and IsItemAFolder are both false for it.
		AddScene ("ScZoom");//Scene Sandbox
		AddLevel (Lvl_Sandbox_Props);

		// The folder item itself goes under "ALL", and the six random addition levels after it are
		// filed under its name.
		AddFolder ("Additions Vertically Written");
		AddLevel(Lvl_AdditionVerticallyWritten_1Simple, "Additions Vertically Written");
		AddLevel(Lvl_AdditionVerticallyWritten_2Simple, "Additions Vertically Written");
		AddLevel(Lvl_AdditionVerticallyWritten_3Simple, "Additions Vertically Written");
		AddLevel(Lvl_AdditionVerticallyWritten_1Complex, "Additions Vertically Written");
		AddLevel(Lvl_AdditionVerticallyWritten_2Complex, "Additions Vertically Written");
		AddLevel(Lvl_AdditionVerticallyWritten_3Complex, "Additions Vertically Written");
		#endregion
		AddTitle(string.Empty);//Skip
		#region TUTOS
		AddTitle("TUTOS");
		
		// Lvl_TutoMoving is added again later in the first progression folder; each AddLevel makes
		// its own item with its own index.
		AddLevel(Lvl_TutoMoving);
		AddLevel(Lvl_TeacherTuto_Eating);
		AddLevel(Lvl_TeacherTuto_Slicing);
		AddLevel(Lvl_TeacherTuto_Scrolling);
		AddLevel(Lvl_TutoTenReductionBasic);
		AddLevel(Lvl_TeacherTuto_BallsEating);
		AddLevel(Lvl_TeacherTuto_BallsVomiting);
		AddLevel(Lvl_TeacherTuto_BallsSticking);
		AddLevel(Lvl_TeacherTuto_BallsSlicing);
		
		#endregion
		AddTitle(string.Empty);//Skip
		#region PROGRESSIONS
		#region Progression Number Sense Rods
		AddTitle("PROGRESSION");
		
		// The levels are listed under this folder in the order they are added here, from moving
		// through eating and slicing to the box levels.
		AddFolder ("Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoMoving,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoMoving02,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoEating,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoEating02,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoEating03,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoSlicing,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoSlice02,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoSlice03,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoSlice04,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoSlice05,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoSlice06,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoTipHead,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoSlice07,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_SliceAndGroup,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_SliceAndGroup02,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_TutoPipe,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_AssociateColorToSize_TutoBox,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_AssociateColorToSize_BoxDynamite,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_AssociateColorToSize_TutoIronBox,"Number Sense <= 10 (Handling Rods)");
		AddLevel(Lvl_AssociateColorToSize_IronBoxDynamite,"Number Sense <= 10 (Handling Rods)");

		AddFolder ("Number Sense <= 10 (Ordering Rods)");
		AddLevel(Lvl_Ordering01, "Number Sense <= 10 (Ordering Rods)");
		AddLevel(Lvl_Ordering02, "Number Sense <= 10 (Ordering Rods)");

		// Several folders, like this one, get no levels. They still appear as items, and GetItems
		// returns an empty list for them because no key was created.
		AddFolder ("Number Sense <= 10 (Addition Rods)");

		AddFolder ("Number Sense <= 10 (Cardinality Rods)");
		AddLevel(Lvl_Cardinality01, "Number Sense <= 10 (Cardinality Rods)");
		AddLevel(Lvl_Cardinality02, "Number Sense <= 10 (Cardinality Rods)");
		AddLevel(Lvl_CardinalityWithoutCountingTool, "Number Sense <= 10 (Cardinality Rods)");
		#endregion
		#region Progression Different Representations Balls
		// The ball handling folder draws on builders out of numeric order: TutoBall, then
		// AdditionBall 02, 04, 10, 11 and 17.
		AddFolder ("Different Representations < 10 (Handling Balls)");

		AddLevel(Lvl_TutoBall, "Different Representations < 10 (Handling Balls)");
		AddLevel(Lvl_AdditionBall02, "Different Representations < 10 (Handling Balls)");
		AddLevel(Lvl_AdditionBall04, "Different Representations < 10 (Handling Balls)");
		AddLevel(Lvl_AdditionBall10, "Different Representations < 10 (Handling Balls)");
		AddLevel(Lvl_AdditionBall11, "Different Representations < 10 (Handling Balls)");
		AddLevel(Lvl_AdditionBall17, "Different Representations < 10 (Handling Balls)");
		#endregion
		#region Progression Different Representations Write
		AddFolder ("Different Representations < 10 (Handling Writing)");
		
		// The same random builder is added three times, and each entry draws a new number when it
		// runs.
		AddLevel(Lvl_TutoWritingRandom, "Different Representations < 10 (Handling Writing)");	
		AddLevel(Lvl_TutoWritingRandom, "Different Representations < 10 (Handling Writing)");			
		AddLevel(Lvl_TutoWritingRandom, "Different Representations < 10 (Handling Writing)");
		
		// Two entries of the three-receptor writing level, each with fresh random targets.
		AddLevel(Lvl_WritingRandomToRods, "Different Representations < 10 (Handling Writing)");
		AddLevel(Lvl_WritingRandomToRods, "Different Representations < 10 (Handling Writing)");
		#endregion
		#region Progression Different Representations Audio
		AddFolder ("Different Representations < 10 (Handling Audio)");
		
		AddLevel(Lvl_TutoMegaphone, "Different Representations < 10 (Handling Audio)");
		AddLevel(Lvl_TutoMegaphone02, "Different Representations < 10 (Handling Audio)");
		#endregion
		#region Progression Different Representations Order
		AddFolder ("Different Representations < 10 (Order All Representations)");

		AddLevel(Lvl_OrderingInf10AllRep01, "Different Representations < 10 (Order All Representations)");
		AddLevel(Lvl_OrderingInf10AllRep02, "Different Representations < 10 (Order All Representations)");
		#endregion
		#region Progression Different Representations Addition
		AddFolder ("Different Representations < 10 (Addition All Representations)");
		#endregion
		#region Progression Different Representations Cardinality
		AddFolder ("Different Representations < 10 (Cardinality All Representations)");
		#endregion

		#region Progression Number Sense UpTo 20
		// Ten-related levels, from ten appearing and ten reduction to the combined ones.
		AddFolder ("Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");

		AddLevel(Lvl_TutoTenAppearing, "Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");
		AddLevel(Lvl_TutoTenReduction, "Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");
		AddLevel(Lvl_TutoTenReduction02, "Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");	
		AddLevel(Lvl_TutoTenReduction03, "Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");	
		AddLevel(Lvl_TutoTenApprearing02, "Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");
		AddLevel(Lvl_CombiTenAppearingAndRedux, "Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");	
		AddLevel(Lvl_Tens, "Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");	
		AddLevel(Lvl_CombiTenAppearingAndRedux02, "Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");
		AddLevel(Lvl_CombiTenAppearingAndRedux03, "Up to 20 (Handling Rods, Balls-Flame, Balls-Linked)");	
		#endregion
		#region Progression Different  Up to 20 Writing
		AddFolder ("Up to 20 (Handling Writing)");
		
		// Three entries each of the random 10..20 writing builders, first with the digit paths and
		// then without.
		AddLevel(Lvl_TutoWritingRandomWithPaths_UpTo20, "Up to 20 (Handling Writing)");
		AddLevel(Lvl_TutoWritingRandomWithPaths_UpTo20, "Up to 20 (Handling Writing)");
		AddLevel(Lvl_TutoWritingRandomWithPaths_UpTo20, "Up to 20 (Handling Writing)");
		
		AddLevel(Lvl_TutoWritingRandomWithoutPaths_UpTo20, "Up to 20 (Handling Writing)");
		AddLevel(Lvl_TutoWritingRandomWithoutPaths_UpTo20, "Up to 20 (Handling Writing)");
		AddLevel(Lvl_TutoWritingRandomWithoutPaths_UpTo20, "Up to 20 (Handling Writing)");
		#endregion
		#region Progression Different  Up to 20 Audio
		AddFolder ("Up to 20 (Handling Audio)");
		#endregion
		#region Progression Different  Up to 20 Order
		AddFolder ("Up to 20 (Handling Order)");
		
		// Three entries of the same ordering builder, each drawing a fresh random starter.
		AddLevel(Lvl_Ordering01_UpTo20, "Up to 20 (Handling Order)");
		AddLevel(Lvl_Ordering01_UpTo20, "Up to 20 (Handling Order)");
		AddLevel(Lvl_Ordering01_UpTo20, "Up to 20 (Handling Order)");
		#endregion
		#region Progression Different  Up to 20 Order
		AddFolder ("Up to 20 (Handling Addition)");
		#endregion
		#region Progression Different  Up to 20 Order
		AddFolder ("Up to 20 (Handling Cardinality)");
		#endregion
		
		#region Progression Number Sene Balls Only
		// The numbered AdditionBall builders not used in the ball handling folder above, in
		// ascending order.
		AddFolder ("Progression With Balls");
		AddLevel(Lvl_AdditionBall03, "Progression With Balls");
		AddLevel(Lvl_AdditionBall05, "Progression With Balls");
		AddLevel(Lvl_AdditionBall06, "Progression With Balls");
		AddLevel(Lvl_AdditionBall07, "Progression With Balls");
		AddLevel(Lvl_AdditionBall08, "Progression With Balls");
		AddLevel(Lvl_AdditionBall09, "Progression With Balls");
		AddLevel(Lvl_AdditionBall12, "Progression With Balls");
		AddLevel(Lvl_AdditionBall13, "Progression With Balls");
		AddLevel(Lvl_AdditionBall14, "Progression With Balls");
		AddLevel(Lvl_AdditionBall15, "Progression With Balls");
		AddLevel(Lvl_AdditionBall16, "Progression With Balls");
		AddLevel(Lvl_AdditionBall18, "Progression With Balls");
		#endregion
		#region Progression Vertically Written
		// Rod versions 01 to 12 come first, then the ball versions with the same operand pairs.
		AddFolder ("Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods02, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods03, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods04, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods05, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods06, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods07, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods08, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods09, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods10, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods11, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionRods12, "Vertically Written Additions");
		
		AddLevel(Lvl_VerticallyWrittenAdditionBalls, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls02, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls03, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls04, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls05, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls06, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls07, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls08, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls09, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls10, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls11, "Vertically Written Additions");
		AddLevel(Lvl_VerticallyWrittenAdditionBalls12, "Vertically Written Additions");
		#endregion
		#endregion
	}
	#endregion
}
