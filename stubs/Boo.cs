// Stand-in for Boo's runtime helpers (Boo.Lang.Runtime), as the decompiled menu script calls them.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool EqualityOperator(object lhs, object rhs)
        {
            return Equals(lhs, rhs);
        }

        public static string op_Addition(object lhs, string rhs)
        {
            return lhs + rhs;
        }
    }
}
