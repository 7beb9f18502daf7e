/*
 * Builds a vertical list of buttons for the items LevelGenerator returns for currentFolder. Each
 * item is a title, folder, scene or level method, drawn from the matching prefab and parented
 * under this object. Folder buttons get this loader and a folder name, and level buttons get a
 * scene name or level index. DrawMenu removes the old children and restores the start position
 * before rebuilding, so it can run again after currentFolder changes.
 */
using UnityEngine;

public class FileLoader_Chapter : MonoBehaviour
{
    public GameObject m_Prefab_BTLevel;
    public GameObject m_Prefab_BTFolder;
    public GameObject m_Prefab_BTTitle;

    public static Level_File m_Chap = new Level_File();

    public string currentFolder = ROOT_FOLDER;
    public const string ROOT_FOLDER = "ALL";

    Vector3 initPos;

    void Start ()
    {
        initPos = transform.position;
        DrawMenu();
    }

    void Update ()
    {

    }

    public void DrawMenu()
    {
        ClearMenu();

        // WE add the root button
        if (currentFolder != ROOT_FOLDER)
        {
            var mGo = (GameObject)Instantiate(m_Prefab_BTFolder, transform.position + new Vector3(0f, 0f, 0f), Quaternion.identity);
            mGo.GetComponent<TextMesh>().text = "[BACK] " + ROOT_FOLDER;
            mGo.GetComponent<BT_GoToFolderTetriBlock>().fc = this;
            mGo.GetComponent<BT_GoToFolderTetriBlock>().folder = ROOT_FOLDER;
            mGo.transform.parent = transform;
        }


        var lvlItems = LevelGenerator.Instance.GetItems(currentFolder);

        for (int i = 0; i < lvlItems.Count; ++i)
        {
            var mItem = lvlItems[i];
            GameObject GO;
            // Fields are checked in the order title, folder, scene, and the first non-null one
            // picks the prefab; an item with none of them is labelled with its level delegate's
            // method name and carries its index.
            if (mItem.titleName != null)
            {
                // Item i sits at y offset -(i+1), so the first item is at -1 and the third at -3.
                GO = (GameObject)Instantiate(m_Prefab_BTTitle, transform.position + new Vector3(0f, -i - 1f, 0f), Quaternion.identity);
                GO.GetComponent<TextMesh>().text = mItem.titleName;

            }
            else if (mItem.folderName != null)
            {
                GO = (GameObject)Instantiate(m_Prefab_BTFolder, transform.position + new Vector3(0f, -i - 1f, 0f), Quaternion.identity);
                GO.GetComponent<TextMesh>().text = mItem.folderName;
                GO.GetComponent<BT_GoToFolderTetriBlock>().fc = this;
                GO.GetComponent<BT_GoToFolderTetriBlock>().folder = mItem.folderName;
            }
            else if (mItem.sceneName != null)
            {
                GO = (GameObject)Instantiate(m_Prefab_BTLevel, transform.position + new Vector3(0f, -i - 1f, 0f), Quaternion.identity);
                GO.GetComponent<TextMesh>().text = mItem.sceneName;
                GO.GetComponent<BT_GoToTetriBlock>().m_SceneName = mItem.sceneName;
            }
            else
            {
                GO = (GameObject)Instantiate(m_Prefab_BTLevel, transform.position + new Vector3(0f, -i - 1f, 0f), Quaternion.identity);
                GO.GetComponent<TextMesh>().text = mItem.level.Method.Name;
                GO.GetComponent<BT_GoToTetriBlock>().m_LevelId = mItem.index.ToString();
            }

            GO.transform.parent = transform;
        }
    }

    void ClearMenu()
    {
        // Destroy takes effect at the end of the frame, so the old children still exist while
        // DrawMenu creates the new ones.
        foreach (Transform child in transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        // Restores the position saved in Start, so every rebuild lays out from the same origin.
        transform.position = initPos;
    }
}
