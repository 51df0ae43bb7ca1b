/*
 * Checks that unityRemap maps 5 from 0..10 onto 50 in 0..100.
 */
using Xunit;

public class ExtensionMethodsTest
{
    [Fact]
    public void RemapsLinearly()
    {
        Assert.Equal(50f, 5f.unityRemap(0, 10, 0, 100));
    }
}
