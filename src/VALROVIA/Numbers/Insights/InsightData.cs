/*
 * Defines the plain data shapes that InsightJsonGeneratorv2 fills and serializes into a report. A
 * report has one GameInsight, which holds one UserProfileInsight for each kept profile slot. Each
 * profile carries level status lists, knowledge arrays taken as they are, and slot-fill counters.
 */
using System.Collections.Generic;

namespace VALROVIA.Numbers.Insights
{
    public class GameInsight
    {
        //basic stuffs
        public int version;
        public string user_id;
        public string game_id;
        public string game_version;
        public string game_firstversion;
        public string game_firstdate;
        /// <summary>
        /// Holds 1 or 0, not a bool, as set by the generator.
        /// </summary>
        public int is_prod;
        public string device_uuid;
        public string user_language;

        public List<UserProfileInsight> profiles;
    }

    public class UserProfileInsight
    {
        public int slot_id;
        public string profile_uuid;
        public string slot_path;

        // player basic information
        public string player_name;
        public int player_birthyear;

        public int levels_completed; // nb of levels (regardless of the types) which are won at least once
        public int levels_started;

        public float time_total;
        public float time_ingame;
        public float time_biggerzone;
        public float time_ladder;
        public float time_puzzle;
        public float time_runner;

        public List<LevelStatusInsight> puzzles;
        public List<LevelStatusInsight> ladders;
        public List<LevelStatusInsight> runners;

        /// <summary>
        /// Grids read from the profile's Addition and Substraction knowledge entries.
        /// </summary>
        public int[,] additions;
        public int[,] subtractions;

        public List<SlotFilledInsight> slots_filled;
        public int[] number_drawn;
        public int[] addition_result;

        public int nb_runner_started;
        public int nb_runner_won;
        public int[] nb_runner_won_per_diff;
        public int[] nb_runner_won_per_input;
        public int max_money_ever;
        /// <summary>
        /// These arrays hold -1 in untouched entries when KnowledgeMap_Numbers created them with
        /// its defaults.
        /// </summary>
        public int[] max_money_at_first_level_puzzle;
        public int[] max_money_at_first_level_ladder;
        public int[] max_money_at_first_level_runner;
    }

    public class LevelStatusInsight
    {
        // basic level informations
        public int index;

        /// <summary>
        /// The enum itself is not stored: game_type holds its number, so Puzzle is 0, Ladder 1 and
        /// Runner 2.
        /// </summary>
        public enum Type
        {
            Puzzle,
            Ladder,
            Runner,
        };
        public int game_type;

        // level status
        public enum Status
        {
            Virgin,
            Started,
            Done,
            Locked,
            Closed,
        }
        /// <summary>
        /// Holds a Status as a number: Virgin 0, Started 1, Done 2, Locked 3, Closed 4.
        /// </summary>
        public int game_status;
        public string level_name; // name of the level file
        public int nb_stars; // 0 to 3
        public int state;
    }

    /// <summary>
    /// One named FillSlot counter array, such as FillSlotSize, with its values.
    /// </summary>
    public class SlotFilledInsight
    {
        public string type;
        public int[] values;
    }
}
