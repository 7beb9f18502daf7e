/*
 * Fills a profile's knowledge map with the counters the number game expects. Each default entry is
 * added only when no entry of that name exists, so existing values survive repeated calls. A
 * separate pass turns bare KnowledgeBase entries into integer counters of the same name.
 */
using UnityEngine;

public class KnowledgeMap_Numbers : KnowledgeMap
{
    /// <summary>
    /// Entries already present are left as they are even if their size or type differs; for
    /// example, a stored Addition grid of another size is kept.
    /// </summary>
    public void CompleteWithDefaultKMap()
    {
        if (GetKnowledge("Slice") == null)
        {
            m_Map.Add(new KnowledgeValueI("Slice"));
        }

        if (GetKnowledge("Eat") == null)
        {
            m_Map.Add(new KnowledgeValueI("Eat"));
        }

        if (GetKnowledge("Addition") == null)
        {
            m_Map.Add(new KnowledgeArray2I("Addition",21,21));
        }

        if (GetKnowledge("Substraction") == null)
        {
            m_Map.Add(new KnowledgeArray2I("Substraction",21,21));
        }

        if (GetKnowledge("FillSlotSize") == null)
        {
            m_Map.Add(new KnowledgeArrayI("FillSlotSize", 21));
        }

        if (GetKnowledge("FillSlotSizeFace") == null)
        {
            m_Map.Add(new KnowledgeArrayI("FillSlotSizeFace", 21));
        }

        if (GetKnowledge("FillSlotSizeValue") == null)
        {
            m_Map.Add(new KnowledgeArrayI("FillSlotSizeValue", 21));
        }

        if (GetKnowledge("FillSlotFace") == null)
        {
            m_Map.Add(new KnowledgeArrayI("FillSlotFace", 21));
        }

        if (GetKnowledge("FillSlotValue") == null)
        {
            m_Map.Add(new KnowledgeArrayI("FillSlotValue", 21));
        }

        if (GetKnowledge("HasDrawnNumber") == null)
        {
            m_Map.Add(new KnowledgeArrayI("HasDrawnNumber", 21));
        }

        // 101 slots give indices 0 to 100, while the 21-slot arrays above cover 0 to 20 and the
        // 11-by-11 grids below cover 0 to 10.
        if(GetKnowledge("AdditionResult") == null)
        {
            m_Map.Add(new KnowledgeArrayI("AdditionResult", 101));
        }

        if(GetKnowledge("Quizz_RelationAdditionCurrent") == null)
        {
            m_Map.Add(new KnowledgeArray2I("Quizz_RelationAdditionCurrent",11,11));
        }

        if (GetKnowledge("Quizz_RelationAdditionMax") == null)
        {
            m_Map.Add(new KnowledgeArray2I("Quizz_RelationAdditionMax",11,11));
        }

        // Only the Runner name is checked; when it is absent, all three max-money arrays are added
        // together, each filled with -1 instead of zero.
        if(GetKnowledge("MaxMoneyAtFirstLevel_Runner") == null)
        {
            m_Map.Add(CreateAndInitalizeArrayToMinus1("MaxMoneyAtFirstLevel_Puzzle", 270));
            m_Map.Add(CreateAndInitalizeArrayToMinus1("MaxMoneyAtFirstLevel_Ladder", 63));
            m_Map.Add(CreateAndInitalizeArrayToMinus1("MaxMoneyAtFirstLevel_Runner", 36));
        }
    }

    /// <summary>
    /// Matches only entries whose exact type is KnowledgeBase, so subclasses stay untouched; each
    /// match is replaced in place by a KnowledgeValueI of the same name, whose value starts at 0.
    /// </summary>
    public void PatchChangeVersionKnowledgeMap()
    {
        for(int i = 0; i < m_Map.Count; i++)
        {
            if(m_Map[i].GetType() == typeof(KnowledgeBase))
            {
                KnowledgeValueI VInt = new KnowledgeValueI(m_Map[i].m_Name);
                m_Map[i] = VInt;
            }
        }
    }

    /// <summary>
    /// Writes -1 through the array that GetData returns, which is the entry's own storage, so the
    /// new entry itself holds the -1 values.
    /// </summary>
    private KnowledgeArrayI CreateAndInitalizeArrayToMinus1(string _Name, int _Size)
    {
        KnowledgeArrayI A = new KnowledgeArrayI(_Name, _Size);

        int[] Data = A.GetData();

        for (int i = 0; i < Data.Length; i++)
            Data[i] = -1;

        return A;
    }
}
