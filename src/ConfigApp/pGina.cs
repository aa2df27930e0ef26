using pGinaCommon;

namespace ConfigApp
{
    /// <summary>
    /// The settings under HKLM Software\pGina, one Reg shared by the whole app.
    /// </summary>
    internal static class pGina
    {
        public static readonly Reg Settings = new Reg();
    }
}
