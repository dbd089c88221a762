/// <summary>
/// Names of texture shader properties, one enum member per name.
/// </summary>
public enum RFX1_TextureShaderProperties
{
    _MainTex,
    _DistortTex,
    _Mask,
    _Cutout,
    _CutoutTex,
    _Bump,
    _BumpTex,
    _EmissionTex,
}
