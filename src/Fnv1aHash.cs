/// <summary>
/// Hashes a string's UTF-16 chars with 32-bit FNV-1a, xoring each char in before multiplying; null
/// yields zero.
/// </summary>
internal sealed class Fnv1aHash
{
    internal static uint ComputeFnv1aHash(string value)
    {
        uint hash = 0u;
        if (value != null)
        {
            hash = 2166136261u;
            for (int i = 0; i < value.Length; i++)
            {
                hash = (value[i] ^ hash) * 16777619u;
            }
        }
        return hash;
    }
}
