/*
 * Two constant flags, both false. Their values are inlined, so changing one means recompiling
 * every user.
 */
namespace ALLATIA.Util
{
    public static class CompilationOptions
    {
        public const bool UseRest = false;
        public const bool UseRest2 = false;
    }
}
