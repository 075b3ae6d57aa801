using UnityEngine;

//a five colour palette for ProtoPalette, with the modes that can generate one
[System.Serializable]
public class Palette_Five
{
    public enum randomMode { random, grayscale, pastel, gradient, satGradient, lerp };

    public Color color1;
    public Color color2;
    public Color color3;
    public Color color4;
    public Color color5;

    public float contrast = 1;
    public float brightness;
}
