/*
 * Builds the report JSON from a GameInsight whose app and device fields come from the game's
 * managers. It makes one profile entry for each of up to four stored slot infos, provided the
 * profile shows a started level and holds level data. Each profile takes its per-game-type level
 * statuses from storage and its counters and arrays from the slot's knowledge map, which must hold
 * every named entry read here. When no profile is kept, no JSON is made and null is returned.
 */
using System;
using UnityEngine;
using VALROVIA.Persistence;
using System.Collections.Generic;

namespace VALROVIA.Numbers.Insights
{
    public class InsightJsonGeneratorv2 : IInsightJsonGenerator
    {
        /// <summary>
        /// One serializor, used both to write the report and to read each slot info.
        /// </summary>
        private JsonSerializor JS = new JsonSerializor();

        public InsightJsonGeneratorv2()
        {
        }

        public string GenerateJsonForReport()
        {
            string result = null;

            var gameInsight = GenerateGameInsight();
            // An empty profile list means no report: the method returns null and only logs the
            // user ID.
            if (gameInsight.profiles.Count == 0)
            {
                Debug.Log($"No profiles. Skipping user {gameInsight.user_id}");
            }
            else
            {
                result = JS.Serialize(gameInsight);
            }

            return result;
        }

        private GameInsight GenerateGameInsight()
        {
            return new GameInsight
            {
                version = 5,
                user_id = GameMgr.m_Instance.m_AppInfoMgr.CurrentUserID,
                game_id = "com.brameno.Numbers",
                game_version = BuildEnv.instance.GetBuildVersion(),
                game_firstversion = GameMgr.m_Instance.m_AppInfoMgr.m_FirstOpeningVersion,
                game_firstdate = GameMgr.m_Instance.m_AppInfoMgr.m_FirstOpeningDate.ToString(),
                device_uuid = GameMgr.m_Instance.m_AppInfoMgr.DeviceID,
                is_prod = PrefMgr.IsProdVersion() ? 1 : 0,
                user_language = PrefMgr.GetCurrentLanguage().ToString(),
                profiles = GenerateProfiles()
            };
        }

        /// <summary>
        /// Reads the key made of StatusPath, an underscore and the game type name, for example
        /// ending in _Puzzle. A missing or empty value gives a fresh empty list; otherwise ReadText
        /// fills _LStatus from the text.
        /// </summary>
        private void GetStatus(string StatusPath, ref List<BT_ListPuzzle.LevelStatus> _LStatus, BT_ListPuzzle.LevelStatus.GameType _gt)
        {
            var json = GameMgr.m_Instance.m_DataStorer.GetString(StatusPath + "_" + _gt, string.Empty);
            if (string.IsNullOrEmpty(json))
            {
                _LStatus = new List<BT_ListPuzzle.LevelStatus>();
            }
            else
                BT_ListPuzzle.ReadText(json, ref _LStatus);
        }

        private List<UserProfileInsight> GenerateProfiles()
        {
            List<UserProfileInsight> profiles = new List<UserProfileInsight>();

            // Index i of this list is the slot number, so a null is added for each missing key to
            // keep later slots in place; for example, with keys only for slots 0 and 2 the list is
            // info, null, info, null.
            var slotInfos = new List<SlotMgr.SlotInfo>();
            for (int i = 0; i < 4; ++i)
            {
                if (GameMgr.m_Instance.m_DataStorer.HasKey("Slot_Infos" + i))
                {
                    var json = GameMgr.m_Instance.m_DataStorer.GetString("Slot_Infos" + i, string.Empty);
                    var info = JS.Deserialize<SlotMgr.SlotInfo>(json);
                    slotInfos.Add(info);
                }
                else
                {
                    slotInfos.Add(null);
                }
            }

            for (int slot_id = 0; slot_id < slotInfos.Count; ++slot_id)
            {
                SlotMgr.SlotInfo profile = slotInfos[slot_id];
                // Slots without saved info produce no profile.
                if (profile == null)
                    continue;

                // The slot number also picks the status key and the player path.
                string StatusPath = BT_ListPuzzle.GetStatusFileName(slot_id);
                List<BT_ListPuzzle.LevelStatus> LS, LSCircuit, LSRunner;
                LS = new List<BT_ListPuzzle.LevelStatus>();
                LSCircuit = new List<BT_ListPuzzle.LevelStatus>();
                LSRunner = new List<BT_ListPuzzle.LevelStatus>();
                // Goose is the game type reported as ladders.
                GetStatus(StatusPath, ref LS, BT_ListPuzzle.LevelStatus.GameType.Puzzle);
                GetStatus(StatusPath, ref LSCircuit, BT_ListPuzzle.LevelStatus.GameType.Goose);
                GetStatus(StatusPath, ref LSRunner, BT_ListPuzzle.LevelStatus.GameType.Runner);

                UserProfileInsight user = new UserProfileInsight
                {
                    slot_id = slot_id,
                    profile_uuid = profile.m_ProfileID,
                    slot_path = GameMgr.m_Instance.m_SlotMgr.GetPlayerPath(slot_id),

                    player_name = profile.m_PlayerName,
                    player_birthyear = profile.m_PlayerBirthYear,
                    levels_completed = profile.m_NbPuzzleWon,
                    levels_started = profile.m_NbPuzzleStarted,

                    puzzles = GenerateLevelStatuses(LS, BT_ListPuzzle.LevelStatus.GameType.Puzzle),
                    ladders = GenerateLevelStatuses(LSCircuit, BT_ListPuzzle.LevelStatus.GameType.Goose),
                    runners = GenerateLevelStatuses(LSRunner, BT_ListPuzzle.LevelStatus.GameType.Runner),

                    additions = profile.GetKMKnowledge<KnowledgeArray2I>("Addition").GetData(),
                    subtractions = profile.GetKMKnowledge<KnowledgeArray2I>("Substraction").GetData(),

                    slots_filled = GenerateSlotInsight(profile.m_KMap as KnowledgeMap_Numbers),
                    number_drawn = profile.GetKMKnowledge<KnowledgeArrayI>("HasDrawnNumber").GetData(),
                    addition_result = profile.GetKMKnowledge<KnowledgeArrayI>("AdditionResult").GetData(),

                    time_biggerzone = profile.m_BiggerZoneTime,
                    time_ladder = profile.m_GooseTime,
                    time_puzzle = profile.m_PuzzleTime,
                    time_runner = profile.m_RunnerTime,
                    time_ingame = profile.m_PlayerInGameTime,
                    time_total = profile.m_PlayerTotalTime,

                    nb_runner_started = profile.m_NbRunnerStarted,
                    nb_runner_won = profile.m_NbRunnerWon,
                    nb_runner_won_per_diff = profile.m_NbRunnerWonPerDiff,
                    nb_runner_won_per_input = profile.m_NbRunnerWonPerInput,
                    max_money_ever = profile.m_MaxMoneyEver,
                    max_money_at_first_level_puzzle = profile.GetKMKnowledge<KnowledgeArrayI>("MaxMoneyAtFirstLevel_Puzzle").GetData(),
                    max_money_at_first_level_ladder = profile.GetKMKnowledge<KnowledgeArrayI>("MaxMoneyAtFirstLevel_Ladder").GetData(),
                    max_money_at_first_level_runner = profile.GetKMKnowledge<KnowledgeArrayI>("MaxMoneyAtFirstLevel_Runner").GetData(),
                };

                // A profile is kept only if it started a level and at least one of its three level
                // lists has an entry; the first check that fails is the one logged.
                if (user.levels_started == 0)
                    Debug.Log($"No level started. Skipping Profile #{slot_id}");
                else if (user.puzzles.Count + user.ladders.Count + user.runners.Count == 0)
                    Debug.Log($"No levels data. Skipping Profile #{slot_id}");
                else
                    profiles.Add(user);
            }

            return profiles;
        }

        /// <summary>
        /// index is the position in the unfiltered list, so gaps can appear; for example, a list of
        /// Puzzle, Runner, Puzzle filtered to Puzzle gives indices 0 and 2.
        /// </summary>
        private List<LevelStatusInsight> GenerateLevelStatuses(List<BT_ListPuzzle.LevelStatus> LStatus, BT_ListPuzzle.LevelStatus.GameType _GameTypeFilter)
        {
            var statuses = new List<LevelStatusInsight>();
            for (int i = 0; i < LStatus.Count; i++)
            {
                BT_ListPuzzle.LevelStatus LS = LStatus[i];
                if (LS.m_GameType != _GameTypeFilter)
                {
                    continue;
                }

                var status = new LevelStatusInsight
                {
                    index = i,
                    level_name = LS.m_Filename,
                    game_status = (int)GenerateLevelStatus(LS),
                    nb_stars = LS.m_NbrStars,
                    game_type = (int)GenerateLevelType(LS),
                };

                statuses.Add(status);
            }

            return statuses;
        }

        private List<SlotFilledInsight> GenerateSlotInsight(KnowledgeMap_Numbers KMN)
        {
            var slots = new List<SlotFilledInsight>();
            // These five names match the FillSlot arrays that KnowledgeMap_Numbers adds. A missing
            // name gives null, and GetData then throws NullReferenceException; another entry type
            // makes the cast throw InvalidCastException.
            var keys = new[] { "FillSlotSize", "FillSlotSizeFace", "FillSlotSizeValue", "FillSlotFace", "FillSlotValue" };
            foreach (string key in keys)
            {
                var array = (KnowledgeArrayI)KMN.GetKnowledge(key);

                var slot = new SlotFilledInsight
                {
                    type = key,
                    values = array.GetData(),
                };
                slots.Add(slot);
            }

            return slots;
        }

        /// <summary>
        /// A level in progress reports Started whatever its stored state; the other stored states
        /// map one to one onto the remaining statuses, and any other value throws.
        /// </summary>
        LevelStatusInsight.Status GenerateLevelStatus(BT_ListPuzzle.LevelStatus _LS)
        {
            if (_LS.m_IsWIP)
                return LevelStatusInsight.Status.Started;

            switch (_LS.m_State)
            {
                case BT_ListPuzzle.LevelStatus.State.Virgin: return LevelStatusInsight.Status.Virgin;
                case BT_ListPuzzle.LevelStatus.State.Closed: return LevelStatusInsight.Status.Closed;
                case BT_ListPuzzle.LevelStatus.State.Done: return LevelStatusInsight.Status.Done;
                case BT_ListPuzzle.LevelStatus.State.Locked: return LevelStatusInsight.Status.Locked;
                default: throw new Exception("Unknown LevelStatus status " + _LS.m_State);
            }
        }

        /// <summary>
        /// Goose maps to Ladder, stored as game_type 1; any other game type throws.
        /// </summary>
        LevelStatusInsight.Type GenerateLevelType(BT_ListPuzzle.LevelStatus _LS)
        {
            switch (_LS.m_GameType)
            {
                case BT_ListPuzzle.LevelStatus.GameType.Puzzle: return LevelStatusInsight.Type.Puzzle;
                case BT_ListPuzzle.LevelStatus.GameType.Goose: return LevelStatusInsight.Type.Ladder;
                case BT_ListPuzzle.LevelStatus.GameType.Runner: return LevelStatusInsight.Type.Runner;
                default: throw new Exception("Unknown LevelStatus type " + _LS.m_GameType);
            }
        }
    }
}
