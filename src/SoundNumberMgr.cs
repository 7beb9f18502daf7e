/*
 * Adds no members of its own to NbrSoundMgr, only a parameterless constructor.
 */
using UnityEngine;

public class SoundNumberMgr : NbrSoundMgr 
{
    public SoundNumberMgr() { }
}
