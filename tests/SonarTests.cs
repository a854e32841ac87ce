/*
 * Checks the sonar pulse that Show sends in place 3, read from the wall material's _Intensity
 * array and from the renderers of the vases it reveals, and checks the outline mesh built from the
 * cube CuboA.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SonarTests
{
    [Fact]
    public void ShowSendsAPulseThatRingsRevealsAndFadesWiderWithTheStick()
    {
        Game.Place(3);
        Game.MoveTo(0, 7);
        MeshRenderer near = Game.Get<MeshRenderer>("Vaso2"), far = Game.Get<MeshRenderer>("Vaso0");
        Material wall = Game.Get<Renderer>("Parede0").material;
        Assert.False(near.enabled);

        // Two taps in a row leave a single positive intensity, 3, so the second Show adds no
        // pulse.
        Game.Tap("Show");
        Game.Tap("Show");
        Assert.Equal(new[] { 3f }, wall.GetFloatArray("_Intensity").Where(i => i > 0));
        // The near vase is visible at 2 s and gone by 6 s. The farther Vaso0 is never reached.
        Engine.Run(2);
        Assert.True(near.enabled);
        Engine.Run(4);
        Assert.False(near.enabled);
        Assert.False(far.enabled);

        Game.Manager._stick = true;
        Game.Tap("Show");
        Assert.Equal(6f, wall.GetFloatArray("_Intensity").Last());
        Engine.Run(5);
        Assert.True(far.enabled);
    }

    [Fact]
    public void AnObjectAtThePulsesEdgeFadesOutAndAPulseReachingItWhileItFadesShowsItAgain()
    {
        Game.Place(3);
        Game.MoveTo(0, 5.7f);
        GameObject stone = new GameObject("Pedra") { layer = Scenes.SonarLayer };
        stone.AddComponent<SphereCollider>();
        stone.transform.position = new Vector3(1.5f, 0, 5.7f);
        MeshRenderer vase = Game.Get<MeshRenderer>("Vaso2");

        // Two pulses go out 2.2 s apart. At about 5 s the vase's outline green is below 0.5 as it
        // fades. The second pulse shows it again at 5.6 s, and it is hidden by 8.2 s.
        Game.Tap("Show");
        Engine.Run(2.2f);
        Game.Tap("Show");
        Engine.Run(2.8f);
        Assert.True(vase.material.GetColor("_OutlineColor").g < 0.5f);
        Engine.Run(0.6f);
        Assert.True(vase.enabled);
        Engine.Run(2.6f);
        Assert.False(vase.enabled);
    }

    [Fact]
    public void OutlineCopyGivesSplitCornerVerticesOneNormal()
    {
        Game.Place(3);
        Mesh cube = Game.Get<MeshFilter>("CuboA").mesh;
        Mesh outline = Game.Get<MeshFilter>("CuboA processed outline").mesh;

        Assert.Equal(cube.triangles, outline.triangles);
        // Outline vertices are grouped by position. A cube gives 8 corners, and each corner has
        // one shared normal with all three components non-zero, so none of these normals lies
        // along an axis.
        var corners = outline.vertices.Select((v, i) => (v, n: outline.normals[i])).GroupBy(p => p.v).ToList();
        Assert.Equal(8, corners.Count);
        Assert.All(corners, c => Assert.Single(c.Select(p => p.n).Distinct()));
        Assert.All(corners, c => Assert.True(c.First().n.x != 0 && c.First().n.y != 0 && c.First().n.z != 0));
    }
}
