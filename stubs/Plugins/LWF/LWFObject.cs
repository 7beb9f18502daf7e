// Stand-in for the LWF Flash-animation player's Unity component (LWFObject), written from src's
// callers (SWF_Animation.cs, SWFTest.cs, SWF_Ball.cs, SWF_Numb.cs, SWF_Electro.cs, SWF_Porte.cs).
// It draws nothing and reads no file: it only keeps the movie's frame and play state.
using UnityEngine;

public class LWFObject : MonoBehaviour
{
    public LWF.LWF lwf;

    /// <summary>
    /// Creates the (empty) LWF instance and returns true. The file, rendering and callback
    /// arguments are accepted and ignored; every call site passes null for the callbacks, so
    /// their real delegate types are not needed.
    /// </summary>
    public bool Load(string path, string texturePrefix = "", string fontPrefix = "",
        float zOffset = 0, float zRate = 1, int renderQueueOffset = 0,
        Camera renderCamera = null, Camera inputCamera = null,
        bool autoUpdate = true, bool useAdditionalColor = false,
        object lwfDataCallback = null, object lwfLoadCallback = null,
        object lwfDestroyCallback = null, object lwfDataLoader = null,
        object textureLoader = null, object textureUnloader = null,
        string shaderName = null)
    {
        lwf = new LWF.LWF();
        return true;
    }

    /// <summary>
    /// Advances the root movie by one frame while it plays.
    /// </summary>
    public virtual void Update()
    {
        if (lwf != null)
            lwf.rootMovie.Advance();
    }
}
