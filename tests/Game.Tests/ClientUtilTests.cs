/*
 * Checks ClientUtil's static helpers on a small Root, Child, Leaf hierarchy, then its rotation,
 * JSON key and angle helpers on fixed inputs.
 */
using LitJson;
using UnityEngine;
using Xunit;

public class ClientUtilTests
{
    [Fact]
    public void AttachFindActivateAndCheckKeys()
    {
        TestHost.Fresh();
        var root = new GameObject("Root");
        var child = new GameObject("Child");
        var leaf = new GameObject("Leaf");
        leaf.transform.localPosition = new Vector3(1, 2, 3);
        ClientUtil.AttachGameObject(child.transform, root.transform);
        ClientUtil.AttachGameObject(leaf.transform, child.transform);
        // Attaching resets the local position, so Leaf's (1, 2, 3) becomes zero under Child.
        Assert.Equal(Vector3.zero, leaf.transform.localPosition);
        Assert.Same(leaf.transform, ClientUtil.FindChildByName("Leaf", root.transform));
        Assert.Null(ClientUtil.FindChildByName("None", root.transform));

        var util = root.AddComponent<ClientUtil>();
        Assert.Same(util, ClientUtil.FindParentsByType<ClientUtil>(leaf.transform));

        // The null entry is skipped without an error, and deactivating Child hides Leaf in the
        // hierarchy.
        ClientUtil.SetActiveObjects(new[] { child, null }, false);
        Assert.False(leaf.activeInHierarchy);
        ClientUtil.DestroyObjects(new[] { child });
        EngineHost.Frame(0.1f);
        Assert.True(child == null);

        Assert.Equal(90f, ClientUtil.GetRotFromVectors(Vector3.zero, new Vector3(-1, 0, 0)).eulerAngles.y, 3);
        Assert.True(ClientUtil.JsonDataContainsKey(JsonMapper.ToObject("{\"header\":1}"), "header"));
        Assert.False(ClientUtil.JsonDataContainsKey(JsonMapper.ToObject("[1]"), "header"));
        // 390 comes back as 30, so the angle is wrapped by 360 before it is limited; -100 lies
        // outside the range and is held at -60.
        Assert.Equal(30f, ClientUtil.ClampAngle(390f, 60f, -60f));
        Assert.Equal(-60f, ClientUtil.ClampAngle(-100f, 60f, -60f));
    }
}
