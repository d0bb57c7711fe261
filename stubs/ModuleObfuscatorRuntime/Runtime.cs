// Stand-in for the obfuscator runtime that 010 (the module API fragment) calls: the hidden-string lookup
// OLEBDAOH...GLNHMJFB...(id) and the startup check LKMJCALA...ONGLHDOJ...(). The real runtime is outside code.
// This plain stand-in decodes nothing: the string lookup returns the number it was given, as text, and the
// startup check does nothing.
namespace OLEBDAOHIOFJKFHFAOIKHCOOBLDAJGHOKPEM
{
    public static class DIFHNHCNBFGPFPFFJMFHEIAGNMJFEAKCKLGF
    {
        public static string GLNHMJFBLNOHICAMEBKHBONINMAAMNECGLNC(int id) => id.ToString();
    }
}

namespace LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC
{
    public static class ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ
    {
        public static void ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB() { }
    }
}
