/// <summary>
/// Implements IEncryption by passing text through: Encrypt returns plainText, and TryDecrypt
/// outputs cipherText and always returns true.
/// </summary>
public class DESEncryption : IEncryption
{
	private const int Iterations = 1000;

	public string Encrypt(string plainText, string password)
	{
	    return plainText;
	}

    public bool TryDecrypt(string cipherText, string password, out string plainText)
    {
        plainText = cipherText;
        return true;
    }
}
