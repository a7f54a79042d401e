internal sealed class Fnv1aHash
{
    internal static uint ComputeFnv1aHash(string value)
    {
        uint num = 0u;
        // Null input hashes to 0 instead of throwing.
        if (value != null)
        {
            num = 2166136261u;
            for (int i = 0; i < value.Length; i++)
            {
                num = ((uint)value[i] ^ num) * 16777619u;
            }
        }
        return num;
    }
}
