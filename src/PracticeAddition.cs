/*
 * Runs one addition practice level as a frame-driven state machine: the caller invokes StepUpdate
 * repeatedly, and it walks a fixed script of fifteen exercises, then an end screen, then reports
 * completion. Each exercise goes through PlayStep, whose substeps build the board, wait for the
 * public result field to become success or fail, show a verdict screen and, on failure, replay the
 * correction animation paired with the chosen layout in correctionByForm. The layout methods put
 * four candidate pieces under m_deck and the operands, signs and a receptor under m_table, and the
 * correction methods find those pieces again by the names the layouts gave them. Named timers and
 * the shared animState counter pace the animations across frames, so InitLevel must run before the
 * first StepUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PracticeAddition {
    /// <summary>
    /// Shared by layout builders and correction animations: both take the {A, B, A+B} triple; a
    /// layout always returns true, a correction returns true only on the frame its animation ends.
    /// </summary>
    private delegate bool FormFunc(int[] relation);
    /// <summary>
    /// none while an exercise is waiting for an answer; PlayStep leaves the step substep only when
    /// this becomes success or fail.
    /// </summary>
    public enum resultEnum { none, fail, success };
    /// <summary>
    /// Substeps in the order PlayStep visits them for one exercise: initStep, step, then either the
    /// three success states or the three fail states, then final, which loops back to initStep.
    /// </summary>
    private enum substepEnum { initStep, step, initSuccess, success, endSuccess, initFail, fail, endFail, final};
    /// <summary>
    /// Also the number of lives drawn: once nbWrongAnswer reaches 2, PlayStep jumps to the end
    /// screen and PlayEndStep shows the fail screen.
    /// </summary>
    public const int MAX_WRONG_ANSWER = 2;

    public Practice practicePlayer;

    //SHORTCUTS========================
    private GameObject m_deck;
    private GameObject m_table;
    private Font m_font;
    private Material m_fontMat;
    //=================================

    public int m_currentLevel = -1;      //les niveaux partent de 0

    /// <summary>
    /// Start times keyed by name ("success", "fail", "endSteps"); reading a name that was never
    /// stored makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    private IDictionary<string, float> timers = new Dictionary<string, float>();

    /// <summary>
    /// Index into the StepUpdate script: 0 to 14 are exercises, 15 is the end screen, 16 reports
    /// that the level is finished.
    /// </summary>
    public int step;
    public int nbCorrectAnswer;
    public int nbWrongAnswer;
    /// <summary>
    /// Sub-state counter shared by PlayEndStep and all three correction methods; each resets it to
    /// 0 when it finishes, and the next user relies on starting from 0.
    /// </summary>
    int animState = 0;
    /// <summary>
    /// Keys are delegates over this instance's methods; two delegates for the same method and
    /// target compare equal, so looking up currentForm finds the entry added in InitLevel.
    /// </summary>
    IDictionary<FormFunc, FormFunc> correctionByForm;
    /// <summary>
    /// Layout picked by PlayForms for the current exercise; the fail substep uses it to find the
    /// matching correction.
    /// </summary>
    FormFunc currentForm;
    public GameObject m_transition;
    /// <summary>
    /// Recorded in InitLevel; AnimTransitionScreen snaps the transition object back here once its
    /// slide ends.
    /// </summary>
    Vector3 initialPosTransition;

    /// <summary>
    /// Starts at initStep, so the first StepUpdate on an exercise builds its board.
    /// </summary>
    substepEnum substep;
    public resultEnum result;

	// Use this for initialization
	public PracticeAddition (Practice _practicePlayer) {
        // Caches scene references from the owning Practice so the layout and sign builders can use
        // them directly; InitLevel still has to run before StepUpdate.
        practicePlayer = _practicePlayer;
        m_deck = practicePlayer.m_deck;
        m_table = practicePlayer.m_table;
        m_font = practicePlayer.m_font;
        m_fontMat = practicePlayer.m_fontMat;
        m_transition = practicePlayer.m_transition;
    }

    /// <summary>
    /// Prepares a new run of the level; step and the answer counters are reset here, while substep
    /// and animState keep whatever value they had, which is initStep and 0 after a run that ended
    /// normally.
    /// </summary>
    public void InitLevel()
    {
        SoundMgr.PlaySoundOnCam("Sound/Samba7", 0.4f, false);
        GameObject.Find("/Map/BG1").GetComponent<Renderer>().enabled = true;
        GameObject.Find("/Map/BG2").GetComponent<Renderer>().enabled = false;

        practicePlayer.ResetWorld();

        step = 0;
        nbCorrectAnswer = 0;
        nbWrongAnswer = 0;

        // Rebuilt on every call, because Add throws ArgumentException on a duplicate key and a
        // second InitLevel on the same dictionary would fail.
        correctionByForm = new Dictionary<FormFunc, FormFunc>();
        correctionByForm.Add(AdditionForm1, CorrectionAdditionForm1and2);
        correctionByForm.Add(AdditionForm2, CorrectionAdditionForm1and2);
        correctionByForm.Add(AdditionForm3, CorrectionAdditionForm3and4);
        correctionByForm.Add(AdditionForm4, CorrectionAdditionForm3and4);
        correctionByForm.Add(AdditionForm5, CorrectionAdditionForm5and6);
        correctionByForm.Add(AdditionForm6, CorrectionAdditionForm5and6);

        // Captured before any transition has moved the object, so every slide restarts from the
        // same place.
        initialPosTransition = m_transition.transform.position;
    }

    public bool StepUpdate()
    {
        // Each row is {A, B, A+B} with B fixed at 1; the layouts read index 0 and 1 as operands
        // and index 2 as the sum the receptor needs.
        int[][] relationAdd = new int[][] {
                new int [] { 1, 1, 2 },
                new int [] { 2, 1, 3 },
                new int [] { 3, 1, 4 },
                new int [] { 4, 1, 5 },
                new int [] { 5, 1, 6 } };
        // Set only in case 16; every other case returns false so the caller keeps calling.
        bool stop = false;
        // Each case passes a relation and a pair of mirrored layouts (1/2 stacked rods, 3/4 rods
        // with a plus sign, 5/6 balls with a plus sign). PlayStep spans many frames and increments
        // step itself, so the same case is entered every frame until that exercise ends.
        switch (step)
        {
                //NIVEAU 1
            case 0:
                    PlayStep(relationAdd[0], new FormFunc[]{ AdditionForm1, AdditionForm2 });
                break;

            case 1:
                    PlayStep(relationAdd[1], new FormFunc[] { AdditionForm1, AdditionForm2 });
                break;

            case 2:
                PlayStep(relationAdd[0], new FormFunc[] { AdditionForm3, AdditionForm4 });
                break;

            case 3:
                PlayStep(relationAdd[2], new FormFunc[] { AdditionForm1, AdditionForm2 });
                break;

            case 4:
                PlayStep(relationAdd[1], new FormFunc[] { AdditionForm3, AdditionForm4 });
                break;

            case 5:
                PlayStep(relationAdd[3], new FormFunc[] { AdditionForm1, AdditionForm2 });
                break;

            case 6:
                PlayStep(relationAdd[0], new FormFunc[] { AdditionForm5, AdditionForm6 });
                break;

            case 7:
                PlayStep(relationAdd[2], new FormFunc[] { AdditionForm3, AdditionForm4 });
                break;

            case 8:
                PlayStep(relationAdd[3], new FormFunc[] { AdditionForm3, AdditionForm4 });
                break;

            case 9:
                PlayStep(relationAdd[4], new FormFunc[] { AdditionForm1, AdditionForm2 });
                break;

            case 10:
                PlayStep(relationAdd[1], new FormFunc[] { AdditionForm5, AdditionForm6 });
                break;

            case 11:
                PlayStep(relationAdd[2], new FormFunc[] { AdditionForm5, AdditionForm6 });
                break;

            case 12:
                PlayStep(relationAdd[4], new FormFunc[] { AdditionForm3, AdditionForm4 });
                break;

            case 13:
                PlayStep(relationAdd[3], new FormFunc[] { AdditionForm5, AdditionForm6 });
                break;

            case 14:
                PlayStep(relationAdd[4], new FormFunc[] { AdditionForm5, AdditionForm6 });
                break;

            // Reached after case 14, or directly from any exercise once the second wrong answer is
            // counted.
            case 15:
                PlayEndStep();  
                break;

            // Entered after PlayEndStep increments step; nothing here changes step again, so later
            // calls keep returning true.
            case 16:
                nbWrongAnswer = 0;
                stop = true;
                break;
        }
        return stop;
    }

    /// <summary>
    /// Advances one exercise by one substep per call. initStep draws the board and picks a layout,
    /// step waits for the result, the success or fail branch shows the verdict and any correction,
    /// and final slides the transition and moves step on.
    /// </summary>
    void PlayStep(int[] relation, FormFunc[] forms)
    {
        if (substep == substepEnum.initStep)
        {
            practicePlayer.ResetWorld();
            // Remaining lives out of the maximum, e.g. one wrong answer so far draws 1 of 2.
            practicePlayer.DrawLifes(MAX_WRONG_ANSWER-nbWrongAnswer,MAX_WRONG_ANSWER);
            // Progress marker: the current exercise index out of the 15 exercises.
            practicePlayer.DrawLevelPath(step, 15);
            result = resultEnum.none;
            // Draws the board through the randomly chosen layout; this also sets currentForm,
            // which the fail branch needs later.
            PlayForms(relation, forms);
			substep = substepEnum.step;
		} else if (substep == substepEnum.step)     //Attente de l'assemblage de la solution			
        {
            // Nothing else in this method changes result, so the exercise waits here until result
            // is set to success or fail.
            if (result == resultEnum.success)
            {
                nbCorrectAnswer++;
                substep = substepEnum.initSuccess;
            }
            else if (result == resultEnum.fail)
            {
                nbWrongAnswer++;
                substep = substepEnum.initFail;
            }
        } else if (substep == substepEnum.initSuccess)
        {
            AnimSuccessScreen();
            CreateStartingTime("success");

            substep = substepEnum.success;
        } else if (substep == substepEnum.success)
        {
            // Keeps the success screen up for 1.2 seconds after initSuccess stored the timer.
            if (GetElapsedTimeSince("success") > 1.2f)
                substep = substepEnum.endSuccess;
        } else if (substep == substepEnum.endSuccess)
        {
            substep = substepEnum.final;
        } else if (substep == substepEnum.initFail)
        {
            CreateStartingTime("fail");
            AnimFailScreen();
            substep = substepEnum.fail;
        } else if (substep == substepEnum.fail)     //Attente de la correction
        {
            // The correction is called every frame and drives its own animation until it returns
            // true; a layout with no entry skips the correction entirely.
            if (!correctionByForm.ContainsKey(currentForm) || correctionByForm[currentForm](relation))
            {
                substep = substepEnum.endFail;
            }
        } else if (substep == substepEnum.endFail)
        {
            substep = substepEnum.final;
        } else if (substep == substepEnum.final)    //PASSAGE A L'ETAPE SUIVANTE
        {
            // Runs on every frame of the slide, not just the first, until AnimTransitionScreen
            // reports that it has finished.
            HideEndScreen();
            practicePlayer.ResetWorld();
            if (AnimTransitionScreen())
            {
                // Example: a second wrong answer on exercise 4 sets step to 15, skipping the
                // remaining exercises and going to the end screen.
                if (nbWrongAnswer >= MAX_WRONG_ANSWER)
                    step = 15;
                else
                    step++;
                substep = substepEnum.initStep;
            }
        }
    }

    //fin du niveau
    void PlayEndStep()
    {
        // animState 0 records the start time, 1 shows the verdict once, 2 waits, 3 clears the
        // screen and moves step to 16.
        switch (animState)
        {
            case 0:
                practicePlayer.ResetWorld();
                CreateStartingTime("endSteps");
                animState++;
                break;

            case 1:
                if (nbWrongAnswer >= MAX_WRONG_ANSWER)
                {
                    AnimFailScreen();
                    SoundMgr.PlaySoundOnCam("Sound/cryingMan", 0.4f, false);
                }
                else
                {
                    // Unlocks the next level only when this level is the highest one reached;
                    // replaying an earlier level leaves maxReachedLevel unchanged.
                    if (m_currentLevel == practicePlayer.maxReachedLevel)
                        practicePlayer.maxReachedLevel++;
                    AnimSuccessScreen();
                    SoundMgr.PlaySoundOnCam("Sound/samba7", 0.4f, false);
                }
                animState++;
                break;

            case 2:
                // Three seconds measured from case 0, when the endSteps timer was stored.
                if (GetElapsedTimeSince("endSteps") > 3)
                    animState++;
                break;

            case 3:
                HideEndScreen();
                // Moves to case 16, and restores animState and substep so the next exercise or
                // correction starts from its first state.
                step++;
                animState = 0;
                substep = substepEnum.initStep;
                break;
        }
    }

    /// <summary>
    /// Slides the transition down 0.5 units per call and returns false until its y is no longer
    /// above -10, then puts it back at initialPosTransition and returns true. Starting from y 0,
    /// the twentieth call reaches -10 and the twenty-first reports completion.
    /// </summary>
    bool AnimTransitionScreen()
    {
        if (m_transition.transform.position.y > -10)
        {
            m_transition.transform.position += (new Vector3(0f, -0.5f, 0.0f));
            return false;
        }
        else
        {
            m_transition.transform.position = initialPosTransition;
            return true;
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so with two layouts index 0 or 1 is
    /// chosen with equal odds.
    /// </summary>
    void PlayForms(int[] relation, FormFunc[] f)
    {
        currentForm = f[UnityEngine.Random.Range(0, f.Length)];
        currentForm(relation);
    }

    /// <summary>
    /// The Good object is looked up by name on every call; HideEndScreen turns it off again.
    /// </summary>
    void AnimSuccessScreen()
    {
        GameObject.Find("Good").GetComponent<Renderer>().enabled = true;
    }

    void AnimFailScreen()
    {
        GameObject.Find("Bad").GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// Hides both verdict screens, whichever of them was shown.
    /// </summary>
    void HideEndScreen()
    {
        GameObject.Find("Good").GetComponent<Renderer>().enabled = false;
        GameObject.Find("Bad").GetComponent<Renderer>().enabled = false;
    }

    //Donner un relation d'addition, donc AB = C
    //Génère 4 cards afin que le joueur puisse composer les blocs
    //SchemaForm1 = [A][B][=] _
    //Solution : [=] = [A][B]
    bool AdditionForm1(int[] relation)
    {
        // Operands sit at index 0 and 1 and the required sum at index 2, as in relationAdd.
        int firstN = relation[0];
        int secondN = relation[1];
        int result = relation[2];

        // Four consecutive values starting at the sum in random order, e.g. a sum of 3 gives some
        // order of 3, 4, 5, 6, so exactly one deck piece matches the receptor.
        int[] stack = GetRandomArray(result, 4);

        for (int i = 0; i < stack.Length; i++)
        {
            // Pieces are 2 units apart in x; each is lowered by its value minus one, e.g. value 4
            // sits 3 units below the deck origin. Names are "Card" plus the value.
            CreateCardRod(stack[i], m_deck.transform.position + new Vector3(i * 2, -stack[i] + 1, 0), "Card" + stack[i], m_deck);
        }

        // The operands are named firstN and secondN; correction 1/2 looks only for the receptor,
        // so these names are not read there.
        CreateCardRod(firstN, m_table.transform.position + new Vector3(-3, 0, 0), "firstN", m_table);
        // Placed firstN units above the first rod, so the two operands form one column whose
        // height is the sum.
        CreateCardRod(secondN, m_table.transform.position + new Vector3(-3, firstN, 0), "secondN", m_table);
        CreateEqualSign(m_table.transform.position);
        // The receptor is right of the equal sign here and left of it in form 2; corrections pick
        // their staging side from this x position.
        CreateReceptorCard(result, m_table.transform.position + new Vector3(3, 0, 0), "receptor", m_table);
        return true;
    }

    //SchemaForm2 = [=] [A][B]
    //Solution : [A][B] = [=]
    bool AdditionForm2(int[] relation)
    {
        int firstN = relation[0];
        int secondN = relation[1];
        int result = relation[2];

        int[] stack = GetRandomArray(result, 4);

        for (int i = 0; i < stack.Length; i++)
        {
            CreateCardRod(stack[i], m_deck.transform.position + new Vector3(i * 2,-stack[i]+1,0), "Card" + stack[i], m_deck);
        }

        // Mirror of form 1: receptor on the left and the stacked operands 3 units right of the
        // table centre.
        CreateReceptorCard(result, m_table.transform.position + new Vector3(-3, 0, 0), "receptor",m_table);
        CreateEqualSign(m_table.transform.position);
        CreateCardRod(firstN,   m_table.transform.position + new Vector3(3, 0, 0),"firstN",m_table);
        CreateCardRod(secondN,  m_table.transform.position + new Vector3(3, firstN, 0),"secondN",m_table);
        return true;
    }

    //____________CORRECTION 1and2___________________________________________
    bool CorrectionAdditionForm1and2(int[] relation)
    {
        // Becomes true only in the last case, which tells PlayStep the correction is over.
        bool corrected = false;

        // Called on every frame of the correction with the required sum; afterwards the code
        // treats the deck's first child as the solution piece.
        practicePlayer.CleanDeck(relation[2]);

        // Looked up again each frame because the deck's children can change between frames.
        GameObject solution = m_deck.transform.GetChild(0).gameObject;
        switch (animState)
        {
            case 0:
                // Waits one second after the fail screen's timer before moving anything.
                if (GetElapsedTimeSince("fail") > 1)
                    animState++; ;
                break;

            case 1:
                GameObject objReceptor = m_table.transform.Find("receptor").gameObject;
                Vector3 pos;

                // Receptor right of the world origin puts the staging point 2 units left of the
                // table centre, otherwise 2 units right, so the piece first moves to the side
                // facing the receptor.
                if (objReceptor.transform.position.x > 0)
                    pos = m_table.transform.position + new Vector3(-2, 0, 0);
                else
                    pos = m_table.transform.position + new Vector3(2, 0, 0);


                // Each frame covers a twentieth of the remaining gap, an easing that never lands
                // exactly; a 10 unit gap drops under 0.5 after about 59 frames.
                if (Vector3.Distance(solution.transform.position, pos) > 0.5f)
                    solution.transform.Translate((pos - solution.transform.position) / 20);
                else
                    animState++;
                break;

            case 2:
                objReceptor = m_table.transform.Find("receptor").gameObject;
                pos = objReceptor.transform.position;
                // Tighter 0.1 tolerance for the final approach so the piece ends close to the
                // receptor.
                if (Vector3.Distance(solution.transform.position, pos) > 0.1f)
                    solution.transform.Translate((pos - solution.transform.position) / 20);
                else
                {
                    animState++;
                }
                break;

            case 3:
                // Reset here so PlayEndStep and the next correction start at their first state;
                // this costs one extra frame after the piece arrives.
                animState = 0;
                corrected = true;
                break;
        }

        return corrected;
    }

    //SchemaForm3 = [A] + [B] [=] _
    //Solution : [=] = [A] + [B]
    bool AdditionForm3(int[] relation)
    {
        int firstN = relation[0];
        int secondN = relation[1];
        int result = relation[2];

        int[] stack = GetRandomArray(result, 4);

        for (int i = 0; i < stack.Length; i++)
        {
            CreateCardRod(stack[i], m_deck.transform.position + new Vector3(i * 2, -stack[i] + 1, 0), "Card" + stack[i], m_deck);
        }

        CreateCardRod(firstN, m_table.transform.position + new Vector3(-7, 0, 0), "cardAbove", m_table);
        CreatePlusSign(m_table.transform.position + new Vector3(-5, 0, 0));
        CreateCardRod(secondN, m_table.transform.position + new Vector3(-3, 0, 0), "cardBelow", m_table);
        CreateEqualSign(m_table.transform.position);
        CreateReceptorCard(result, m_table.transform.position + new Vector3(3, 0, 0), "receptor", m_table);
        return true;
    }

    //SchemaForm4 = _ [=] [A] + [B]
    //Solution : [A] + [B] = [=]
    bool AdditionForm4(int[] relation)
    {
        int firstN = relation[0];
        int secondN = relation[1];
        int result = relation[2];

        int[] stack = GetRandomArray(result, 4);

        for (int i = 0; i < stack.Length; i++)
        {
            CreateCardRod(stack[i], m_deck.transform.position + new Vector3(i * 2, -stack[i] + 1, 0), "Card" + stack[i], m_deck);
        }

        CreateReceptorCard(result, m_table.transform.position + new Vector3(-3, 0, 0), "receptor", m_table);
        CreateEqualSign(m_table.transform.position);
        CreateCardRod(secondN, m_table.transform.position + new Vector3(3, 0, 0), "cardBelow", m_table);
        CreatePlusSign(m_table.transform.position + new Vector3(5, 0, 0));
        CreateCardRod(firstN, m_table.transform.position + new Vector3(7, 0, 0), "cardAbove", m_table);
        return true;
    }

    //_________________CORRECTION 3 4_________________________
    bool CorrectionAdditionForm3and4(int[] relation)
    {
        bool corrected = false;
        // Form 3 and 4 both name their operand rods cardAbove and cardBelow, which is what lets
        // one correction serve both.
        GameObject cardAbove = m_table.transform.FindChild("cardAbove").gameObject;
        GameObject cardBelow = m_table.transform.FindChild("cardBelow").gameObject;
        // Same deck cleanup and first-child solution lookup as correction 1/2.
        practicePlayer.CleanDeck(relation[2]);

        GameObject solution = m_deck.transform.GetChild(0).gameObject;
        Vector3 pos;
        switch (animState)
        {
            case 0:
                if (GetElapsedTimeSince("fail") > 1)
                    animState++;
                break;

            case 1://Anim card above
                // Target is the lower rod's position raised by its value, stacking cardAbove on
                // top of it; e.g. cardBelow with value 1 at y 0 sends cardAbove to y 1.
                pos = cardBelow.transform.position + new Vector3(0, cardBelow.transform.GetChild(0).GetComponent<PracticeCard>().value, 0);
                if (Vector3.Distance(cardAbove.transform.position, pos) > 0.03f)
                    cardAbove.transform.Translate((pos - cardAbove.transform.position) / 20);
                else
                    animState++;
                break;

            case 2:
                // Measured from the fail timer, not from the end of the stacking, so if stacking
                // took over three seconds this wait ends at once.
                if (GetElapsedTimeSince("fail") > 3)
                    animState++;
                break;

            case 3://anim solution
                GameObject objReceptor = m_table.transform.Find("receptor").gameObject;

                // Same side-facing staging point as correction 1/2, but with a tighter 0.1
                // tolerance below.
                if (objReceptor.transform.position.x > 0)
                    pos = m_table.transform.position + new Vector3(-2, 0, 0);
                else
                    pos = m_table.transform.position + new Vector3(2, 0, 0);

                if (Vector3.Distance(solution.transform.position, pos) > 0.1f)
                    solution.transform.Translate((pos - solution.transform.position) / 20);
                else
                    animState++;
                break;

            case 4:
                objReceptor = m_table.transform.Find("receptor").gameObject;
                pos = objReceptor.transform.position;
                if (Vector3.Distance(solution.transform.position, pos) > 0.1f)
                    solution.transform.Translate((pos - solution.transform.position) / 20);
                else
                {
                    // Finishing and resetting animState on the arrival frame, so no separate final
                    // case is needed here.
                    animState = 0;
                    corrected = true;
                }
                    
                break;
        }

        return corrected;
    }

    bool AdditionForm5(int[] relation)
    {
        // Same board as form 3, but built from balls instead of rods, and the deck pieces share
        // one y.
        int firstN = relation[0];
        int secondN = relation[1];
        int result = relation[2];

        // Same four-candidate deck as the rod forms, e.g. a sum of 6 gives 6, 7, 8, 9.
        int[] stack = GetRandomArray(result, 4);

        for (int i = 0; i < stack.Length; i++)
        {
            // Lowercase "card" names here; the corrections take the solution from the deck by
            // child index rather than by name.
            CreateCardBall(stack[i], m_deck.transform.position + new Vector3(i * 2,0, 0), "card" + stack[i], m_deck);
        }

        // cardAbove and cardBelow are the names correction 5/6 looks for when swapping balls for
        // rods.
        CreateCardBall(firstN, m_table.transform.position + new Vector3(-7, 0, 0), "cardAbove", m_table);
        CreatePlusSign(m_table.transform.position + new Vector3(-5, 0, 0));
        CreateCardBall(secondN, m_table.transform.position + new Vector3(-3, 0, 0), "cardBelow", m_table);
        CreateEqualSign(m_table.transform.position);
        // Same receptor position as form 3, to the right of the equal sign.
        CreateReceptorCard(result, m_table.transform.position + new Vector3(3, 0, 0), "receptor", m_table);
        return true;
    }

    bool AdditionForm6(int[] relation)
    {
        int firstN = relation[0];
        int secondN = relation[1];
        int result = relation[2];

        int[] stack = GetRandomArray(result, 4);

        for (int i = 0; i < stack.Length; i++)
        {
            CreateCardBall(stack[i], m_deck.transform.position + new Vector3(i * 2,0, 0), "card" + stack[i], m_deck);
        }

        CreateReceptorCard(result, m_table.transform.position + new Vector3(-3, 0, 0), "receptor", m_table);
        CreateEqualSign(m_table.transform.position);
        CreateCardBall(secondN, m_table.transform.position + new Vector3(3, 0, 0), "cardBelow", m_table);
        CreatePlusSign(m_table.transform.position + new Vector3(5, 0, 0));
        CreateCardBall(firstN, m_table.transform.position + new Vector3(7, 0, 0), "cardAbove", m_table);
        return true;
    }

    bool CorrectionAdditionForm5and6(int[] relation)
    {
        // Becomes true only in case 10, after every swap and movement has finished.
        bool corrected = false;
        // Same per-frame deck cleanup as the other corrections, keyed on the required sum.
        practicePlayer.CleanDeck(relation[2]);

        // Each ball is swapped for a rod of the same value one at a time, then the rods are
        // stacked and the solution is carried to the receptor; the waits between swaps are all
        // measured from the fail timer.
        switch (animState)
        {
            case 0://Wait before start correction
                if (GetElapsedTimeSince("fail") > 1)
                    animState++;
                break;

            case 1://Transformation du cardBelow en Rod

                // The replacement rod gets a new name because Destroy is deferred to the end of
                // the frame, so the old ball is still present under the old name during this
                // frame.
                GameObject cardBelowBall = m_table.transform.FindChild("cardBelow").gameObject;
                CreateCardRod(cardBelowBall.transform.GetChild(0).GetComponent<PracticeCard>().value, cardBelowBall.transform.position, "cardBelowNew", m_table);
                // Later cases only look for cardBelowNew, so the ball is not read again after
                // this.
                GameObject.Destroy(cardBelowBall);
                
                animState++;
                break;

            case 2://attente avant suite corrections
                // Thresholds 1, 1.5, 2 and 3 seconds all count from the fail timer, giving a
                // half-second or longer gap between swaps.
                if (GetElapsedTimeSince("fail") > 1.5f)
                    animState++;
                break;

            case 3://transformation du cardAbove en Rod
                GameObject cardAboveBall = m_table.transform.FindChild("cardAbove").gameObject;
                CreateCardRod(cardAboveBall.transform.GetChild(0).GetComponent<PracticeCard>().value, cardAboveBall.transform.position, "cardAboveNew", m_table);
                GameObject.Destroy(cardAboveBall);
                animState++;
                break;

            case 4://attente avant suite corrections
                if (GetElapsedTimeSince("fail") > 2)
                    animState++;
                break;

            case 5://CardSolution en Rod
                // The deck's first child is taken as the solution ball, as in the other
                // corrections.
                GameObject cardSolutionBall = m_deck.transform.GetChild(0).gameObject;
                // The replacement rod is parented to the table rather than the deck so cases 8 and
                // 9 find it under m_table as cardSolutionNew.
                CreateCardRod(cardSolutionBall.transform.GetChild(0).GetComponent<PracticeCard>().value, cardSolutionBall.transform.position, "cardSolutionNew", m_table);
                GameObject.Destroy(cardSolutionBall);
                animState++;
                break;
            case 6://attente avant suite corrections
                if (GetElapsedTimeSince("fail") > 3)
                    animState++;
                break;

            case 7://Cards assemblage
                GameObject cardAbove = m_table.transform.Find("cardAboveNew").gameObject;
                GameObject cardBelow = m_table.transform.Find("cardBelowNew").gameObject;
                // Stacking target: the lower rod's position raised by its value, so the upper rod
                // sits on top of it.
                Vector3 pos = cardBelow.transform.position+Vector3.up*cardBelow.transform.GetChild(0).GetComponent<PracticeCard>().value;
                if (Vector3.Distance(cardAbove.transform.position, pos) > 0.05f)
                    cardAbove.transform.Translate((pos - cardAbove.transform.position) / 20);
                else
                    animState++;

                break;

            case 8:
                GameObject objReceptor = m_table.transform.FindChild("receptor").gameObject;
                GameObject cardSolution = m_table.transform.Find("cardSolutionNew").gameObject;

                // Same staging rule as the other corrections: the side of the table centre facing
                // the receptor.
                if (objReceptor.transform.position.x > 0)
                    pos = m_table.transform.position + new Vector3(-2, 0, 0);
                else
                    pos = m_table.transform.position + new Vector3(2, 0, 0);

                // Same easing, a twentieth of the remaining gap per frame, stopping within 0.05.
                if (Vector3.Distance(cardSolution.transform.position, pos) > 0.05f)
                    cardSolution.transform.Translate((pos - cardSolution.transform.position) / 20);
                else
                    animState++;
                break;

            case 9:
                objReceptor = m_table.transform.FindChild("receptor").gameObject;
                pos = objReceptor.transform.position;
                cardSolution = m_table.transform.Find("cardSolutionNew").gameObject;
                if (Vector3.Distance(cardSolution.transform.position, pos) > 0.1f)
                    cardSolution.transform.Translate((pos - cardSolution.transform.position) / 20);
                else
                    animState++;

                break;
            case 10:
                // Reset on its own frame so the next user of animState starts at 0.
                animState = 0;
                corrected = true;
                break;
        }

        return corrected;
    }

    /// <summary>
    /// Loads the rod prefab for value n, places it, names it, disables physics, strips scene-only
    /// parts from its first child and attaches a PracticeCard holding n. An empty name falls back
    /// to "Rod" plus n, and a null parent falls back to the World object.
    /// </summary>
    GameObject CreateCardRod(int n, Vector3 pos, string name="", GameObject parent=null)
    {
        GameObject tetramino = Resources.Load<GameObject>("Prefab/Block/1/Block" + n);
        GameObject block = (GameObject) UnityEngine.Object.Instantiate(tetramino, pos, Quaternion.identity);

        // Comparison against string.Empty matches only the empty default; a null name takes the
        // else branch and is assigned as is.
        if (name == string.Empty)
            block.name = "Rod" + n;
        else
            block.name = name;

        // Kinematic so physics does not move the rod; its position changes only through code such
        // as PracticeCard dragging and the correction animations.
        block.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = true;

        // Destroy takes effect at the end of the frame, so these components still exist until
        // then.
        GameObject.Destroy(block.transform.GetChild(0).GetComponent<Renderer>());
        GameObject.Destroy(block.transform.GetChild(0).GetComponent<BT_TetriBlock_Item>());
        GameObject.Destroy(block.transform.GetChild(0).transform.FindChild("Shadow").gameObject);
        // PracticeCard sits on the first child and moves that child's parent, so dragging moves
        // the whole rod.
        block.transform.GetChild(0).gameObject.AddComponent<PracticeCard>().value=n;

        GameObject worldObject;

        // World is found by name on every call when no parent is given.
        if (parent == null)
            worldObject = GameObject.Find("World");
        else
            worldObject = parent;

        block.transform.parent = worldObject.transform;
        return block;
    }

    GameObject CreateCardBall(int n, Vector3 pos, string name = "", GameObject parent = null)
    {
        // Ball counterpart of CreateCardRod: same naming and parent rules, with "Ball" plus n as
        // the default name, no kinematic or shadow changes, and a visible number label.
        GameObject ball = Resources.Load<GameObject>("Prefab/Ball/1/Ball_" + n);
        GameObject block = (GameObject)UnityEngine.Object.Instantiate(ball, pos, Quaternion.identity);

        if (name == string.Empty)
            block.name = "Ball" +n;
        else
            block.name = name;

        GameObject.Destroy(block.transform.GetChild(0).GetComponent<BT_Ball_Item>());
        GameObject.Destroy(block.transform.GetChild(0).GetComponent<Renderer>());

        // The label is the second child of the first child; it shows n as text.
        block.transform.GetChild(0).transform.GetChild(1).GetComponent<TextMesh>().text = n.ToString();

        // Same PracticeCard hookup as the rod, so correction 5/6 can read the ball's value when
        // swapping it for a rod.
        block.transform.GetChild(0).gameObject.AddComponent<PracticeCard>().value = n;

        GameObject worldObject;

        if (parent == null)
            worldObject = GameObject.Find("World");
        else
            worldObject = parent;

        block.transform.parent = worldObject.transform;
        return block;
    }

    /// <summary>
    /// Builds a text-mesh "=" at pos, lowered by 0.3, using the cached font and material; the plus
    /// sign builder is identical except for its text and name.
    /// </summary>
    GameObject CreateEqualSign(Vector3 pos)
    {
        GameObject signObj = new GameObject();
        signObj.name = "EqualSign";
        // Lowered by 0.3 units from the given position.
        signObj.transform.position = pos + new Vector3(0, -.3f, 0);
        TextMesh text = signObj.AddComponent<TextMesh>();
        text.text = "=";
        text.font = m_font;
        text.color = Color.black;
        text.anchor = TextAnchor.MiddleCenter;
        text.characterSize = .2f;
        text.fontSize = 100;
        signObj.GetComponent<Renderer>().material = m_fontMat;

        // Parented to World, not to the table, even though the pieces beside it belong to the
        // table.
        signObj.transform.parent = GameObject.Find("World").transform;

        return signObj;
    }

    GameObject CreatePlusSign(Vector3 pos)
    {
        GameObject signObj = new GameObject(); signObj.name = "PlusSign";
        signObj.transform.position = pos + new Vector3(0, -.3f, 0);
        TextMesh text = signObj.AddComponent<TextMesh>();
        text.text = "+";
        text.font = m_font;
        text.color = Color.black;
        text.anchor = TextAnchor.MiddleCenter;
        text.characterSize = .2f;
        text.fontSize = 100;
        signObj.GetComponent<Renderer>().material = m_fontMat;

        signObj.transform.parent = GameObject.Find("World").transform;
        return signObj;
    }

    /// <summary>
    /// Instantiates the receptor prefab at pos, names it (default "receptor"), stores the value it
    /// accepts and parents it like the card builders do.
    /// </summary>
    GameObject CreateReceptorCard(int requiredVal, Vector3 pos, string name="", GameObject parent=null)
    {
        GameObject receptorPrefab = Resources.Load<GameObject>("ReceptorCard/ReceptorCard");
        GameObject card = (GameObject)UnityEngine.Object.Instantiate(receptorPrefab,pos,Quaternion.identity);
        if (name == string.Empty)
            card.name = "receptor";
        else
            card.name = name;

        // The value this receptor requires; every layout passes the relation's sum.
        card.GetComponent<ReceptorCardScript>().m_NeededNumb = requiredVal;

        GameObject parentObj;
        if (parent == null)
            parentObj = GameObject.Find("World");
        else
            parentObj = parent;

        card.transform.parent = parentObj.transform;

        return card;
    }

    /// <summary>
    /// Fills four slots with target through target+3, each value dropped into a random empty slot
    /// by retrying until one is free. A slot reading 0 counts as empty, which holds while target is
    /// at least 1, as every sum in relationAdd is.
    /// </summary>
    int[] GetRandomArray(int target, int length)
    {
        // Always four slots, matching the Random.Range upper bound below.
        int[] stack = new int[4];
        int chosenIndex = 0;

        // Example: target 2 places 2, 3, 4 and 5; the last value may need several retries before
        // it hits the single free slot.
        for(int i=target;i<target+4;i++)
        {
            while(true)
            {
                chosenIndex = UnityEngine.Random.Range(0, 4);

                // A nonzero slot already holds a value, so the loop draws again.
                if (stack[chosenIndex] == 0)
                {
                    stack[chosenIndex] = i;
                    break;
                }   
            }
        }
        return stack;
    }

    //Timer pour les animations
    void CreateStartingTime(string name)
    {
        // Overwrites any earlier start time under the same name, so each success or fail restarts
        // its own clock.
        this.timers[name] = Time.time;
    }

    float GetElapsedTimeSince(string name)
    {
        // Seconds since CreateStartingTime stored this name, using Unity's frame time.
        return Time.time - this.timers[name]; 
    }
}
