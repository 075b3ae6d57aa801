/*
 * Posterizes the camera image into a five-color palette through a shader material. Start creates
 * the material (shared static for master, per-instance for individual, none for slave) and calls
 * UpdatePalette. UpdatePalette writes dithering, contrast, brightness and five colors, taken from
 * paletteSet in manual mode or from randomColor for the generated modes. OnRenderImage then blits
 * each frame through that material. The public mode methods set paletteMode and reapply. Several
 * posterizers coordinate through the static material, so slaves render with whatever a master last
 * configured.
 */
using UnityEngine;

//NOTE: both Prototype Posterizers must be on main camera for effect to work, if either are disabled, the remaining should work
public class ProtoPalette : MonoBehaviour
{
	/// <summary>
	/// The shader must expose _UsesDithering, _Dithering, _Contrast, _Brightness and _Color1 to
	/// _Color5, the properties UpdatePalette writes.
	/// </summary>
	public Shader posterizer; //assign your shader here
	[Space]
	static Material m_staticMat;  //holder for the materials to cut on draw calls
	/// <summary>
	/// Belongs to one individual-mode instance and stays null otherwise. The static material above
	/// is shared by every instance: masters write it, and both masters and slaves read it.
	/// </summary>
	Material m_localMat;  //holder for the materials to cut on draw calls

    //dither settings
    public bool usesDithering;
    /// <summary>
    /// Sent as _Dithering only when usesDithering is true; otherwise only _UsesDithering is set to
    /// 0.
    /// </summary>
    public Texture2D ditheringSample;

    /// <summary>
    /// manual takes colors, contrast and brightness from paletteSet; every other value generates
    /// colors in randomColor, with contrast 1 and brightness 0.
    /// </summary>
    public enum generateMode{ manual, random, grayscale, pastel, gradient, satGradient, lerp,};
	[Header("Color Settings")]
    //define the palette to be used
	public Palette_Five paletteSet;
    //select mode
    public generateMode paletteMode;

    //relation between different types of posterizers
    public enum relationMode {master, slave, individual};
    /// <summary>
    /// master owns the shared material, slave reuses it without writing anything, and individual
    /// keeps its own material. A slave therefore needs a master whose Start has run before it
    /// renders.
    /// </summary>
    [Header("Global Settings")]
    //relation between Prototype Posterizers, if you have only one, just leave as master
    public relationMode globalMode;

    void Start()
	{
        if(globalMode == relationMode.master)
        {
            // Each master's Start replaces the shared material, so with several masters the last
            // one to start decides what every master and slave renders with.
            m_staticMat = new Material(posterizer); //keep out of update for performance
        }
		else if(globalMode == relationMode.individual)
        {
            m_localMat = new Material (posterizer); //keep out of update for performance
        }
		// Applied once here; changing paletteMode or paletteSet later has no effect until a mode
		// method or UpdatePalette runs again.
		UpdatePalette (paletteSet);
	}

	/// <summary>
	/// Master and slave both render through the static material and individual through its own, so
	/// a slave never touches m_localMat.
	/// </summary>
	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
        //check for relation mode and posterize the texture
		Graphics.Blit (src, dest, (globalMode == relationMode.master || globalMode == relationMode.slave) ? m_staticMat : m_localMat); //posterize!
	}

	/// <summary>
	/// Generates five colors for the current paletteMode. gradient and satGradient derive each
	/// entry from the previous one, and lerp fills both ends at i == 0, so entries must be built in
	/// index order.
	/// </summary>
	public  Color[] randomColor() //will update color by random function
	{
		Color[] palette = new Color[5];
        for (int i = 0; i < 5; i ++)
        {
            switch (paletteMode)
            {
                case generateMode.random:
                    // Independent random RGB per entry, fully opaque.
                    palette[i] = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1);
                    break;

                case generateMode.grayscale:
                    // One random value shared by all three channels gives a gray.
                    float gray = Random.Range(0f, 1f);
                    palette[i] = new Color(gray, gray, gray, 1);
                    break;

                case generateMode.pastel:
                    // Fixed saturation 0.4 with value from 0.4 to 1 keeps entries soft and never
                    // dark.
                    palette[i] = Color.HSVToRGB(Random.Range(0f, 1f), 0.4f, Random.Range(0.4f, 1f));
                    break;

                case generateMode.gradient:
                    if (i == 0)
                    {
                        // The first entry has full value and saturation 0.5 to 1, so the darkening
                        // steps below start from the brightest point.
                        palette[i] = Color.HSVToRGB(Random.Range(0f, 1f), Random.Range(0.5f, 1f), 1);
                    }
                    else
                    {
                        Color tmp = palette[i - 1];
                        // Subtracts 0.2 from each of r, g and b, then clamps; e.g. (1.0, 0.5, 0.3)
                        // becomes (0.8, 0.3, 0.1), then (0.6, 0.1, 0), then (0.4, 0, 0).
                        tmp -= Color.HSVToRGB(0, 0, 0.2f);
                        tmp.r = Mathf.Clamp01(tmp.r);
                        tmp.b = Mathf.Clamp01(tmp.b);
                        tmp.g = Mathf.Clamp01(tmp.g);
                        palette[i] = tmp;
                    }
                    break;

                case generateMode.satGradient:
                    if (i == 0)
                    {
                        // Starts at saturation 0.8. Each later entry keeps hue and value and loses
                        // 0.2 saturation, giving about 0.8, 0.6, 0.4, 0.2 and 0.
                        palette[i] = Color.HSVToRGB(Random.Range(0f, 1f), 0.8f, Random.Range(0.5f, 1f));
                    }
                    else
                    {
                        float h = 0;
                        float s = 0;
                        float v = 0;
                        Color.RGBToHSV(palette[i - 1], out h, out s, out v);
                        s -= 0.2f;
                        palette[i] = Color.HSVToRGB(h, s, v);
                    }
                    break;

                case generateMode.lerp:
                    if (i == 0)
                    {
                        palette[0] = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1);
                        // Both ends are drawn on the first pass so that later passes can
                        // interpolate between them.
                        palette[4] = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1);
                    }
                    else
                    {
                        // Steps of i / 4 give weights 0.25, 0.5 and 0.75 for i = 1 to 3; at i = 4
                        // the weight is 1, which rewrites palette[4] with its own value.
                        palette[i] = Color.Lerp(palette[0], palette[4], i / 4f);
                    }
                    break;

                default:
                    // manual lands here; the manual branch of UpdatePalette reads the passed
                    // palette instead of these colors.
                    palette[i] = Color.green;
                    break;
            }
        }
        return palette;
	}

	/// <summary>
	/// Same generation, but driven by a Palette_Five.randomMode argument instead of paletteMode;
	/// being static, it reads no instance state.
	/// </summary>
	public static Color[] randomColor(Palette_Five.randomMode rand) //will update color by random function
	{
		Color[] palette = new Color[5]; 
        for (int i = 0; i < 5; i ++)
        {
            switch (rand)
            {
                case Palette_Five.randomMode.random:
                    palette[i] = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1);
                    break;

                case Palette_Five.randomMode.grayscale:
                    float gray = Random.Range(0f, 1f);
                    palette[i] = new Color(gray, gray, gray, 1);
                    break;

                case Palette_Five.randomMode.pastel:
                    palette[i] = Color.HSVToRGB(Random.Range(0f, 1f), 0.4f, Random.Range(0.4f, 1f));
                    break;

                case Palette_Five.randomMode.gradient:
                    if (i == 0)
                    {
                        palette[i] = Color.HSVToRGB(Random.Range(0f, 1f), Random.Range(0.5f, 1f), 1);
                    }
                    else
                    {
                        Color tmp = palette[i - 1];
                        tmp -= Color.HSVToRGB(0, 0, 0.2f);
                        tmp.r = Mathf.Clamp01(tmp.r);
                        tmp.b = Mathf.Clamp01(tmp.b);
                        tmp.g = Mathf.Clamp01(tmp.g);
                        palette[i] = tmp;
                    }
                    break;

                case Palette_Five.randomMode.satGradient:
                    if (i == 0)
                    {
                        palette[i] = Color.HSVToRGB(Random.Range(0f, 1f), 0.8f, Random.Range(0.5f, 1f));
                    }
                    else
                    {
                        float h = 0;
                        float s = 0;
                        float v = 0;
                        Color.RGBToHSV(palette[i - 1], out h, out s, out v);
                        s -= 0.2f;
                        palette[i] = Color.HSVToRGB(h, s, v);
                    }
                    break;

                case Palette_Five.randomMode.lerp:
                    if (i == 0)
                    {
                        palette[0] = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1);
                        palette[4] = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1);
                    }
                    else
                    {
                        palette[i] = Color.Lerp(palette[0], palette[4], i / 4f);
                    }
                    break;

                default:
                    palette[i] = Color.green;
                    break;
            }
        }
        return palette;
	}

	public void UpdatePalette (Palette_Five palette) //updates material with new palette
	{
        // Reseeds Unity's global generator with a value drawn from it, which also shifts the
        // sequence for any other code using Random.
        Random.InitState(Random.Range(0, 999999));

		// Generated in every mode; only the default branch below reads hold.
		Color[] hold = randomColor ();
		switch (paletteMode) 
		{
			// Covers every generated mode; contrast and brightness are fixed at 1 and 0, so only
			// the five colors vary.
			default:
                // Slave instances fall through both conditions and write nothing, relying on the
                // master's settings.
                if (globalMode == relationMode.master)
                {
                    //check for dithering and update
                    if (usesDithering)
                    {
                        m_staticMat.SetFloat("_UsesDithering", 1);
                        m_staticMat.SetTexture("_Dithering", ditheringSample);
                    } else
                    {
                        m_staticMat.SetFloat("_UsesDithering", 0);
                    }

                    m_staticMat.SetFloat("_Contrast", 1);
                    m_staticMat.SetFloat("_Brightness", 0);

                    m_staticMat.SetColor("_Color1", hold[0]);
                    m_staticMat.SetColor("_Color2", hold[1]);
                    m_staticMat.SetColor("_Color3", hold[2]);
                    m_staticMat.SetColor("_Color4", hold[3]);
                    m_staticMat.SetColor("_Color5", hold[4]);
                }
                else if (globalMode != relationMode.slave)
                {
                    // Only individual reaches here; it writes the same values into this instance's
                    // own material.
                    if (usesDithering)
                    {
                        m_localMat.SetFloat("_UsesDithering", 1);
                        m_localMat.SetTexture("_Dithering", ditheringSample);
                    }
                    else
                    {
                        m_localMat.SetFloat("_UsesDithering", 0);
                    }
                    m_localMat.SetFloat("_Contrast", 1);
                    m_localMat.SetFloat("_Brightness", 0);

                    m_localMat.SetColor("_Color1", hold[0]);
                    m_localMat.SetColor("_Color2", hold[1]);
                    m_localMat.SetColor("_Color3", hold[2]);
                    m_localMat.SetColor("_Color4", hold[3]);
                    m_localMat.SetColor("_Color5", hold[4]);
                }
                    break;

                case generateMode.manual:
                // Copies contrast, brightness and color1 to color5 from the passed palette, which
                // need not be paletteSet.
                if (globalMode == relationMode.master)
                {
                    //check for dithering and update
                    if (usesDithering)
                    {
                        m_staticMat.SetFloat("_UsesDithering", 1);
                        m_staticMat.SetTexture("_Dithering", ditheringSample);
                    }
                    else
                    {
                        m_staticMat.SetFloat("_UsesDithering", 0);
                    }

                    m_staticMat.SetFloat("_Contrast", palette.contrast);
                    m_staticMat.SetFloat("_Brightness", palette.brightness);

                    m_staticMat.SetColor("_Color1", palette.color1);
                    m_staticMat.SetColor("_Color2", palette.color2);
                    m_staticMat.SetColor("_Color3", palette.color3);
                    m_staticMat.SetColor("_Color4", palette.color4);
                    m_staticMat.SetColor("_Color5", palette.color5);
                }
                else if (globalMode == relationMode.individual && globalMode != relationMode.slave)
                {
                    // Individual mode writes the same manual values into m_localMat.
                    if (usesDithering)
                    {
                        m_localMat.SetFloat("_UsesDithering", 1);
                        m_localMat.SetTexture("_Dithering", ditheringSample);
                    }
                    else
                    {
                        m_localMat.SetFloat("_UsesDithering", 0);
                    }
                    m_localMat.SetFloat("_Contrast", palette.contrast);
                    m_localMat.SetFloat("_Brightness", palette.brightness);

                    m_localMat.SetColor("_Color1", palette.color1);
                    m_localMat.SetColor("_Color2", palette.color2);
                    m_localMat.SetColor("_Color3", palette.color3);
                    m_localMat.SetColor("_Color4", palette.color4);
                    m_localMat.SetColor("_Color5", palette.color5);
                }
                    break;
		}
	}

	/// <summary>
	/// Uses the given palette for this update without storing it in paletteSet, so a later Manual()
	/// call applies paletteSet again.
	/// </summary>
	public void Manual (Palette_Five palette)
	{
		paletteMode = generateMode.manual;
		UpdatePalette (palette);
	}

	public void Manual ()
	{
		paletteMode = generateMode.manual;
		UpdatePalette (paletteSet);
	}

	/// <summary>
	/// Each mode method sets paletteMode before UpdatePalette because both randomColor and the
	/// switch read it; every call draws fresh colors.
	/// </summary>
	public void Randomized ()
	{
		paletteMode = generateMode.random;
		UpdatePalette (paletteSet);
	}

	public void Grayscale ()
	{
		paletteMode = generateMode.grayscale;
		UpdatePalette (paletteSet);
	}

	public void Pastel ()
	{
		paletteMode = generateMode.pastel;
		UpdatePalette (paletteSet);
	}

	public void Gradient ()
	{
		paletteMode = generateMode.gradient;
		UpdatePalette (paletteSet);
	}

	public void SatGradient ()
	{
		paletteMode = generateMode.satGradient;
		UpdatePalette (paletteSet);
	}

	public void Lerp ()
	{
		// Draws two random ends and spaces three colors evenly between them.
		paletteMode = generateMode.lerp;
		UpdatePalette (paletteSet);
	}
}
