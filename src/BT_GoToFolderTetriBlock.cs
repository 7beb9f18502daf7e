using UnityEngine;

// Pour les tetriblock lorsqu'on clique sur celui ci la BM ferme le tetri block qu'on veut aller / va le dossier correspondant / ouvre le tetriblock
// qu'on veut.
public class BT_GoToFolderTetriBlock : MonoBehaviour {

    public FileLoader_Chapter fc;
    public string folder;

    // A la souris:
    void OnMouseDown() {
        // Switches the chapter menu to this folder and redraws it.
        fc.currentFolder = folder;
        fc.DrawMenu();
    }
}
