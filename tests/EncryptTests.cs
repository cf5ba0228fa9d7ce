using Xunit;

public class EncryptTests
{
    [Fact]
    public void DecryptorFromNum_ReadsDesCbcHex()
    {
        // printf 'PASS' | openssl enc -des-cbc -K 3031323334353637 -iv 3031323334353637 | xxd -p -u
        Assert.Equal("PASS", new ClsEncrypt().DecryptorFromNum("F661BF4B46EDCAF1", "01234567", "1"));
    }
}
