/*
 * Checks VersionInfo.IsVersionLegal on a fixed Android entry (current 0.5, supported 0.4, force
 * 0.3) without a server.
 */
using UnityEngine;
using Xunit;

public class VersionInfoTests
{
    const string File = "{\"platforms\":{\"Android\":{\"download\":\"d\",\"current\":\"0.5\",\"supported\":[\"0.4\"],\"force\":[\"0.3\"]}},\"versions\":[]}";

    [Theory]
    [InlineData("0.6", true)]
    [InlineData("0.4", true)]
    [InlineData("0.3", false)]
    [InlineData("0.2", false)]
    public void ClientVersionIsAcceptedAtOrAboveCurrentOrWhenSupported(string client, bool legal)
    {
        // 0.6 is above current and 0.4 is listed as supported; 0.3, listed only under force, and
        // 0.2 are refused.
        Assert.Equal(legal, JsonUtility.FromJson<VersionInfo>(File).IsVersionLegal(client));
    }
}
