/*
 * Builds the older report JSON for four profile slots. Each slot gets its level statuses, read
 * from one stored key per game type and serialized as a single JSON list. Each slot's stored info
 * text follows, inserted raw. The text is then shrunk in two passes: the first drops carriage
 * returns and repeated line breaks, and the second strips whitespace from comma-to-comma spans
 * that hold no quote or bracket.
 */
using System;
using System.Collections.Generic;
using VALROVIA.Persistence;

namespace VALROVIA.Numbers.Insights
{
    internal class InsightJsonGeneratorv1 : IInsightJsonGenerator
    {
        public InsightJsonGeneratorv1()
        {
        }

        /// <summary>
        /// Puts the four slots' level statuses, as JSON lists, and the stored "Slot_Infos0" to
        /// "Slot_Infos3" texts into one JSON document; the slot infos are inserted verbatim.
        /// </summary>
        public string GenerateJsonForReport()
        {
            string statusf = string.Empty;
            string statusf2;

            statusf += "{\n";
            statusf += "\"PlayerStatus\" : [\n";
            for (int i = 0; i < 4; i++)
            {
                string level = BT_ListPuzzle.GetStatusFileName(i);
                // Statuses are stored per game type in BT_ListPuzzle's text form; they go in as one
                // JSON list, as the key above held them before they were split.
                List<BT_ListPuzzle.LevelStatus> all = new List<BT_ListPuzzle.LevelStatus>(), one = null;
                foreach (BT_ListPuzzle.LevelStatus.GameType gt in Enum.GetValues(typeof(BT_ListPuzzle.LevelStatus.GameType)))
                {
                    // Each game type has its own key, the status name, an underscore and the type
                    // name, read with an empty string as the default.
                    BT_ListPuzzle.ReadText(GameMgr.m_Instance.m_DataStorer.GetString(level + "_" + gt, string.Empty), ref one);
                    all.AddRange(one);
                }
                string tmp = new JsonSerializor().Serialize(all);
                statusf = statusf + "{\"" + level + "\" : \n";
                statusf += tmp;
                // An empty serialization still yields a valid empty JSON list.
                if (tmp == string.Empty)
                    statusf += "[]";
                statusf += "}";
                if (i < 3)
                    statusf += ",";

                statusf += "\n";
            }
            statusf += "\n],\n";

            statusf += "\"Slot_Infos\" : [\n";
            for (int i = 0; i < 4; i++)
                statusf += GameMgr.m_Instance.m_DataStorer.GetString("Slot_Infos" + i, "null") + (i < 3 ? ",\n" : "\n]");

            statusf += "\n}";

            // Both passes write into buffers sized to their input, which is enough because
            // characters are only copied or dropped.
            statusf2 = CleanMessageDoubleReturn(statusf);
            statusf = CleanMessage(statusf2);
            return statusf;
        }

        // Methods for cleaning json, so its smaller
        private int FindNextVirgule(string Message, int _start)
        {
            // Returns the index of the first comma at or after _start, or -1; commas inside quoted
            // text count too.
            for (int i = _start; i < Message.Length; i++)
                if (Message[i] == ',')
                    return i;

            return -1;
        }

        private void CopyMessage(ref char[] _Message2, ref int CurrentCopy, string _Message, int CurrentVirgule, int Nb)
        {
            int E;
            for (E = 0; E < Nb; E++)
                _Message2[CurrentCopy++] = _Message[CurrentVirgule + E];
        }

        /// <summary>
        /// Copies the span from the comma at CurrentVirgule up to, but not including, the next
        /// comma, dropping line breaks, spaces and tabs; for example, a comma, a line break, two
        /// spaces and 12 become ",12".
        /// </summary>
        private void Simplify(ref char[] _Message2, ref int CurrentCopy, string Message, int CurrentVirgule, int NextVirgule)
        {
            int B = NextVirgule - CurrentVirgule;
            int E;

            for (E = 0; E < B; E++)
            {
                char c = Message[CurrentVirgule + E];
                // Skip  space return and tabulation
                if (c == '\n' || c == ' ' || c == '\t')
                    continue;
                // Buffer slots start as the zero character, so adding c stores c.
                _Message2[CurrentCopy++] += c;
            }
        }

        /// <summary>
        /// Starts at E = 1 to skip the leading comma; any quote or opening bracket in the span
        /// keeps the whole span verbatim.
        /// </summary>
        private bool HasToSimplify(string Message, int CurrentVirgule, int NextVirgule)
        {
            int B = NextVirgule - CurrentVirgule;
            int E;
            for (E = 1; E < B; E++)
            {
                char c = Message[CurrentVirgule + E];
                if (c == '\"' || c == '[')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Drops every carriage return and keeps only the first of consecutive line breaks, so
        /// three line breaks in a row become one. A carriage return between two line breaks resets
        /// the check and leaves both.
        /// </summary>
        private string CleanMessageDoubleReturn(string Message)
        {
            char[] MessageFinal = new char[Message.Length];

            bool LastIsReturn = false;
            int Index = 0;
            for (int i = 0; i < Message.Length; i++)
            {
                if (LastIsReturn == true && Message[i] == '\n')
                {
                    continue;
                }

                if (Message[i] == '\r')
                {
                    LastIsReturn = false;
                    continue;
                }

                MessageFinal[Index++] = Message[i];
                LastIsReturn = Message[i] == '\n';
            }
            return new string(MessageFinal, 0, Index);
        }

        private string CleanMessage(string Message)
        {
            char[] MessageFinal = new char[Message.Length];

            int CurrentCopy = 0;

            int Start = FindNextVirgule(Message, 0);

            // No end comma, return message directly
            if (Start == -1)
                return Message;


            // Text before the first comma is copied verbatim, and so is everything from the last
            // comma onward.
            CopyMessage(ref MessageFinal, ref CurrentCopy, Message, 0, Start);

            int End;
            while (Start != -1)
            {
                // Each loop handles one span, from the comma at Start up to the next comma, which
                // then becomes the next Start.
                End = FindNextVirgule(Message, Start + 1);

                // Last Element, just copy all and return
                if (End == -1)
                {
                    CopyMessage(ref MessageFinal, ref CurrentCopy, Message, Start, Message.Length - Start);
                    return new string(MessageFinal, 0, CurrentCopy);
                }

                if (HasToSimplify(Message, Start, End))
                    Simplify(ref MessageFinal, ref CurrentCopy, Message, Start, End);
                else
                    CopyMessage(ref MessageFinal, ref CurrentCopy, Message, Start, End - Start);

                Start = End;
            }


            return new string(MessageFinal, 0, CurrentCopy);
        }

    }
}
