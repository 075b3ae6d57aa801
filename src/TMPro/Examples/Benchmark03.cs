/*
 * Spawns NumberOfNPC yellow "@" labels at the world origin when the scene starts. It uses TextMesh
 * Pro components when SpawnType is 0 and legacy TextMesh components with TheFont otherwise. Each
 * label gets a new GameObject, and no reference to it is kept afterward.
 */
using UnityEngine.UI;
using UnityEngine;

namespace TMPro.Examples
{

    
    public class Benchmark03 : MonoBehaviour
    {
        public Font TheFont;

        /// <summary>
        /// Any value other than 0 selects the legacy TextMesh path.
        /// </summary>
        public int SpawnType = 0;

        public int NumberOfNPC = 12;

        void Awake()
        {
      
        }

        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0) // TextMesh Pro
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();
                    textMeshPro.alignment = TextAlignmentOptions.Center;
                    textMeshPro.fontSize = 96;
                    textMeshPro.text = "@";
                    textMeshPro.color = new Color32(255, 255, 0, 255);
                }
                else // Legacy TextMesh
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMesh textMesh = go.AddComponent<TextMesh>();
                    // The legacy path needs TheFont to be assigned. Its material goes on the
                    // renderer so the glyphs draw with the font's texture.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;                  
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }
            }

           
        }

    }


}
