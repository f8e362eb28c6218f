/*
 * Renders this camera with navShader in place of each object's shader, matched by RenderType tag,
 * and for this camera's render only turns fog off and ambient light to white.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("Rendering/Fog Layer")]
public class NavCam : MonoBehaviour {
	
    public Shader navShader;
    bool revertFogState;
    Color acolor;	
	void Start () {
        this.GetComponent<Camera>().SetReplacementShader(navShader, "RenderType");
	}
	
	void Update () {
	
	}

    void OnPreRender()
    {
        // The global fog and ambient values are saved here so OnPostRender can put them back for
        // other cameras.
        revertFogState = RenderSettings.fog;
        acolor = RenderSettings.ambientLight;
        RenderSettings.fog = false;
        RenderSettings.ambientLight = new Color(1f, 1f, 1f);
        RenderSettings.ambientSkyColor = new Color(1f, 1f, 1f);
    }

    void OnPostRender()
    {
        RenderSettings.fog = revertFogState;
        RenderSettings.ambientLight = acolor;
        RenderSettings.ambientSkyColor = acolor;
    }
}
