// Stands in for the Standard Assets BlurEffect image effect: holds its settings, blurs nothing
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
    public int iterations = 3;
    public Shader blurShader;
}
