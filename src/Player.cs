/*
 * On Awake it names the object from PlayerPrefs, gathers the materials of the body, clothing and
 * hair renderers, and tints them all with one palette color from ChangerColor.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameObject body;
    public GameObject clothing;
    public GameObject hair;
    private List<Material> materials = new List<Material>();
    private void Awake()
    {
        gameObject.name = PlayerPrefs.GetString("PlayerName", "叫我第一名");
        // Renderer.materials hands back this renderer's own material instances, so tinting them
        // leaves other objects sharing the asset untouched.
        for (int i = 0; i < body.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
        {
            materials.Add(body.GetComponent<SkinnedMeshRenderer>().materials[i]);
        }
        for (int i = 0; i < clothing.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
        {
            materials.Add(clothing.GetComponent<SkinnedMeshRenderer>().materials[i]);
        }
        for (int i = 0; i < hair.GetComponent<MeshRenderer>().materials.Length; i++)
        {
            materials.Add(hair.GetComponent<MeshRenderer>().materials[i]);
        }        
        // Must run after the three loops, since StartColor colors only what the list holds.
        StartColor();
    }
    private void StartColor()
    {
        int colorNumber;
        // The saved index is used only if its "Color" key is 1: ColorIndex 3 with Color3 = 1 gives
        // color[3], while an unset Color3 falls back to color[0].
        if(PlayerPrefs.GetInt("Color"+ PlayerPrefs.GetInt("ColorIndex", 0).ToString(),0) == 1)
        {
            colorNumber = PlayerPrefs.GetInt("ColorIndex", 0);
        }
        else
        {
            colorNumber = 0;
        }
        foreach (var mat in materials)
        {
            mat.color = ChangerColor.instance.color[colorNumber];
        }
    }
}
