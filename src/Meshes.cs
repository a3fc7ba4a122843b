/*
 * Builds and looks up 128 obstacle mesh variants, each a body mesh paired with a border mesh.
 * Generate walks every 7-bit variant code, turns its bits into a Settings object via
 * GenerateSettings, and has a MeshGenerator fill the two meshes. GetMesh packs the same flags with
 * GetIndex, so callers get the pair that was built for that code. The shared asset is reached
 * through Instance, which loads it lazily from Resources.
 */
using UnityEngine;

public class Meshes : ScriptableObject
{
    public const string InstancePath = "Meshes";

    const string BlockDir = "Assets/Resources/Blocks/";

    /// <summary>
    /// Indexed by the bit layout in GetIndex, so it must hold all 128 entries before GetMesh is
    /// called.
    /// </summary>
    public TwoMesh[] meshes;

    [Header("Common")]
    public float height =         0.6f;
    public float borderWidth =      0.02f;
    public float leftBorderWidth = 0.1f;
    public bool  cullBackFaces =   true;
    public Vector3 viewDirection = new Vector3(-1, -1, 1);

    [Header("Top Faces")]
    public float topBorderLeftRight = 0.02f;
    public float topBorderNearFar =    0.02f;
    public float topBorderRightLeft =  0.045f;
    public float topBorderFarNear =    0.035f;

    [Header("Side Faces")]
    public float sideBorderLeft =        0.02f;
    public float sideBorderTop =         0.02f;
    public float sideBorderRight =       0.02f;
    public float sideBorderBottom =      0.04f;
    public float sideLeftShallowBorder = 0.04f;
    public float sideRightShallowBorder = 0.06f;

    /// <summary>
    /// Serializable lets Unity store the pairs inside the meshes array of the asset.
    /// </summary>
    [System.Serializable]
    public class TwoMesh
    {
        public Mesh mesh;
        public Mesh borderMesh;
    }

    static Meshes instance = null;
    public static Meshes Instance {
        get {
            
            // If the load returns null, nothing is cached and the next access tries again.
            if (instance == null) {
                instance = Resources.Load<Meshes>(InstancePath);
            }
            return instance;
        }
    }

    public void Generate()
    {
        var generator = new MeshGenerator();

        // The four corners of a unit square around the origin, set at half the block height.
        var bounds = new Vector3[] {
                new Vector3(-0.5f, height / 2f, -0.5f),
                new Vector3( 0.5f, height / 2f, -0.5f),
                new Vector3( 0.5f, height / 2f,  0.5f),
                new Vector3(-0.5f, height / 2f,  0.5f)
            };

        // 128 is 2^7: two bits for the side plus five flag bits.
        meshes = new TwoMesh[128];
        for (int mixIn = 0; mixIn < 128; mixIn ++) {
            // Bits 0 and 1 give the side, so only the values 0 to 3 are cast to Side here.
            var side = (MeshGenerator.Side)(mixIn & 3);

            var leftObscured =        (mixIn & (1 << 2)) != 0;
            var rightObscured =       (mixIn & (1 << 3)) != 0;
            // Bits 4 and 5 are passed as GetIndex's front and back flags, so both methods use the
            // same layout.
            var nearObscured =        (mixIn & (1 << 4)) != 0;
            var farObscured =         (mixIn & (1 << 5)) != 0;
            var keepLeftSideBorder =  (mixIn & (1 << 6)) != 0;

            var mesh =       new Mesh();
            var borderMesh = new Mesh();
            var pair =       new TwoMesh {mesh = mesh, borderMesh = borderMesh};
            mesh.name = "Obstacle " + mixIn;
            borderMesh.name = "Obstacle border " + mixIn;
            meshes[mixIn] = pair;

            var settings = GenerateSettings(side, leftObscured, rightObscured, nearObscured, farObscured, keepLeftSideBorder);
            // The Mesh objects are filled in place, so the pair already stored in meshes holds the
            // generated data.
            Generate(bounds, settings, ref mesh, ref borderMesh);

            SaveMesh(mesh, "Block-" + mixIn + ".asset");
            SaveMesh(borderMesh, "BlockBorder-" + mixIn + ".asset");
        }

    }

    /// <summary>
    /// A copy of the asset's tuning values for one variant, so that borders can be zeroed for that
    /// variant alone.
    /// </summary>
    public class Settings
    {
        public MeshGenerator.Side side;
        public GameObject border;

        public float height =        0.6f;
        public float borderWidth =      0.02f;
        public float leftBorderWidth = 0.1f;
        public bool  cullBackFaces =   true;
        public Vector3 viewDirection = new Vector3(-1, -1, 1);

        public float topBorderLeftRight = 0.02f;
        public float topBorderNearFar =    0.02f;
        public float topBorderRightLeft =  0.045f;
        public float topBorderFarNear =    0.035f;

        public float sideBorderLeft =        0.02f;
        public float sideBorderTop =         0.02f;
        public float sideBorderRight =       0.02f;
        public float sideBorderBottom =      0.04f;
        public float sideLeftShallowBorder = 0.04f;
        public float sideRightShallowBorder = 0.06f;
    }

    /// <summary>
    /// Assumes meshes was filled by Generate; a side value above 3 can give an index past 127.
    /// </summary>
    public void GetMesh(MeshGenerator.Side side, bool leftObscured, bool rightObscured, bool frontObscured, bool backObscured, bool keepLeftSideBorder, 
        out Mesh mesh, out Mesh borderMesh)
    {
        int index = GetIndex(side, leftObscured, rightObscured, frontObscured, backObscured, keepLeftSideBorder);

        var pair = meshes[index];
        mesh = pair.mesh;
        borderMesh = pair.borderMesh;
    }

    Settings GenerateSettings(MeshGenerator.Side side, bool leftObscured, bool rightObscured, bool frontObscured, bool backObscured, bool keepLeftSideBorder)
    {
        var settings = new Settings();

        settings.height = height;
        settings.borderWidth = borderWidth;
        settings.leftBorderWidth = leftBorderWidth;

        settings.side = side;

        settings.cullBackFaces = cullBackFaces;
        settings.viewDirection = viewDirection;

        settings.topBorderLeftRight = topBorderLeftRight;
        settings.topBorderNearFar =   topBorderNearFar;
        settings.topBorderRightLeft = topBorderRightLeft;
        settings.topBorderFarNear =   topBorderFarNear;

        settings.sideBorderLeft =         sideBorderLeft;
        settings.sideBorderTop =          sideBorderTop;
        settings.sideBorderRight =        sideBorderRight;
        settings.sideBorderBottom =       sideBorderBottom;
        settings.sideLeftShallowBorder =  sideLeftShallowBorder;
        settings.sideRightShallowBorder = sideRightShallowBorder;

        // keepLeftSideBorder is read only here, so with left open the codes with and without bit 6
        // get the same settings.
        if (leftObscured) {
            if (keepLeftSideBorder) {
                settings.topBorderFarNear = 0;
            } else {
                settings.sideLeftShallowBorder = settings.topBorderFarNear = 0;
            }
        }
        if (rightObscured) {
            settings.topBorderNearFar = settings.sideBorderRight = 0;
            // Vector3 is a struct, so this changes only the copy in settings and not the asset's
            // viewDirection.
            settings.viewDirection.x = 0;
        }
        if (frontObscured) {
            settings.topBorderLeftRight = settings.sideBorderLeft = 0;
            settings.viewDirection.z = 0;
        }
        if (backObscured) {
            settings.topBorderRightLeft = settings.sideRightShallowBorder = 0;
        }

        return settings;
    }

    /// <summary>
    /// The generator is configured through its Init calls and then built; its output is copied into
    /// the meshes it was handed.
    /// </summary>
    void Generate(Vector3[] bounds, Settings settings, ref Mesh mesh, ref Mesh borderMesh)
    {
        var generator = new MeshGenerator();

        generator.Init(bounds, settings.side, settings.height,settings. borderWidth, settings.leftBorderWidth);
        generator.InitExtra(settings.cullBackFaces, settings.viewDirection);
        generator.InitExtraTopBorder(settings.topBorderFarNear, settings.topBorderLeftRight, settings.topBorderNearFar, settings.topBorderRightLeft);
        generator.InitExtraSideBorder(settings.sideBorderLeft, settings.sideBorderTop, settings.sideBorderRight, settings.sideBorderBottom, settings.sideLeftShallowBorder, settings.sideRightShallowBorder);

        var output = generator.Generate();

        // Vertices are set before triangles because Unity rejects triangle indices that point past
        // the current vertex count.
        mesh.vertices =  output.mesh.vertices;
        mesh.uv =        output.mesh.uv;
        mesh.triangles = output.mesh.triangles;
        mesh.normals =   output.mesh.normals;

        borderMesh.vertices =  output.border.vertices;
        borderMesh.uv =        output.border.uv;
        borderMesh.triangles = output.border.triangles;
        borderMesh.normals =   output.border.normals;
    }

    /// <summary>
    /// Packs the side into bits 0 and 1, then sets one bit per flag: side 1 with left obscured and
    /// keepLeftSideBorder gives 1 | 4 | 64 = 69.
    /// </summary>
    int GetIndex(MeshGenerator.Side side, bool leftObscured, bool rightObscured, bool frontObscured, bool backObscured, bool keepLeftSideBorder)
    {
        var index = (int)side;

        if (leftObscured) {
            index |= 1 << 2;
        }
        if (rightObscured) {
            index |= 1 << 3;
        }
        if (frontObscured) {
            index |= 1 << 4;
        }
        if (backObscured) {
            index |= 1 << 5;
        }
        if (keepLeftSideBorder) {
            index |= 1 << 6;
        }

        return index;
    }

    void SaveMesh(Mesh mesh, string name)
    {
    }
}
