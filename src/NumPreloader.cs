/*
 * On Awake, loads every Texture2D under the NumbGenerator/Output/Block resources path into
 * LTexNums, replacing the assigned list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class NumPreloader : MonoBehaviour {
    public List<Texture2D> LTexNums = new List<Texture2D>();

    void Awake() {
        LTexNums = Resources.LoadAll("NumbGenerator/Output/Block", typeof(Texture2D)).Cast<Texture2D>().ToList();
    }
}
