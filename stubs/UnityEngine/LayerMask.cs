// Stand-in for the Unity engine API used by src: LayerMask (layer names). Not the engine.
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers, then the layers the game names (8..13).
        static readonly string[] s_Names = BuildNames();

        static string[] BuildNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Bonus";
            names[9] = "Front";
            names[10] = "Ground";
            names[11] = "Load";
            names[12] = "Perso";
            names[13] = "Puzzle";
            return names;
        }

        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            for (int i = 0; i < s_Names.Length; ++i)
                if (s_Names[i] == layerName) return i;
            return -1;
        }
    }
}
