/*
 * Puts a world-space quad across the camera's view at a fixed distance and fades its material
 * between two colours. Start builds the quad and sets blend to 1 so color2 shows at once.
 * ChangeColor makes the old target the new start colour and resets blend to 0, and Update moves
 * blend toward 1 each frame.
 */
using UnityEngine;

public class ColorBackground : MonoBehaviour {
    public Color color1 = Color.red;
    public Color color2 = Color.yellow;
    public float blendDuration = 2f;
    public Material mat;
    public LayerMask layer;

    public float distance = 10f;

    private Vector3 p0;
    private Vector3 p1;
    private Vector3 p2;
    private Vector3 p3;

    private GameObject bg;

    private float blend;
	void Start () {
        UpdateMesh();

        blend = 1f;
	}
	void Update () {
        // With blendDuration 2 at 60 fps, each frame adds about 0.0083, so a fade takes 2 seconds;
        // Clamp01 holds blend at 1 afterward, and a duration of 0 jumps straight to 1.
        blend = Mathf.Clamp01(blend + (Time.deltaTime / blendDuration));
        mat.SetColor("_Color", Color.Lerp(color1, color2, blend));
	}

    private void UpdateMesh()
    {
        Camera c = GetComponent<Camera>();
        // Each corner point lies z units along its normalized ray, so near plane 0.3 and distance
        // 10 place the points 10.3 units out.
        float z = c.nearClipPlane + distance;
        Ray ray = c.ScreenPointToRay(new Vector3(0,0,0));
        p0 = ray.origin + z * ray.direction;
        ray = c.ScreenPointToRay(new Vector3(0,c.pixelHeight,0));
        p1 = ray.origin + z * ray.direction;
        ray = c.ScreenPointToRay(new Vector3(c.pixelWidth, 0, 0));
        p2 = ray.origin + z * ray.direction;
        ray = c.ScreenPointToRay(new Vector3(c.pixelWidth, c.pixelHeight, 0));
        p3 = ray.origin + z * ray.direction;

        Mesh mesh = new Mesh();
        mesh.vertices = new Vector3[] { p0, p1, p2, p3 };
        // With p0 bottom-left, p1 top-left, p2 bottom-right and p3 top-right, both triangles wind
        // clockwise as seen from the camera, which is Unity's front-face order.
        mesh.triangles = new int[] { 0, 1, 2, 1, 3, 2 };
        mesh.name = "Plane";

        if (bg == null)
        {
            bg = new GameObject(name + " - Color Background", typeof(MeshFilter), typeof(MeshRenderer));
            // layer is a mask: the background goes on its layer, or stays on Default when it is empty.
            bg.layer = layer.value == 0 ? 0 : (int)Mathf.Log(layer.value, 2);
            // Keeping the world position leaves bg at the identity world transform, so the
            // world-space vertices land where they were computed, and the quad then follows the
            // camera.
            bg.transform.SetParent(transform, true);
        }
        
        bg.GetComponent<MeshFilter>().mesh = mesh;
        bg.GetComponent<MeshRenderer>().material = mat;
        bg.GetComponent<MeshRenderer>().useLightProbes = false;
        bg.GetComponent<MeshRenderer>().receiveShadows = false;
        bg.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
    }

    public void SetStartColor(Color color)
    {
        color2 = color;
    }

    /// <summary>
    /// During a fade, the new fade starts from the previous target colour, not from the colour
    /// currently on screen.
    /// </summary>
    public void ChangeColor(Color color)
    {
        color1 = color2;
        color2 = color;
        blend = 0;
    }

    void OnDrawGizmos()
    {
        Camera c = GetComponent<Camera>();
        float z = c.nearClipPlane + distance;
        Ray ray = c.ScreenPointToRay(new Vector3(0, 0, 0));
        Vector3 p = ray.origin + z * ray.direction;
        Gizmos.color = Color.red;
        Gizmos.DrawLine(ray.origin, p);
        ray = c.ScreenPointToRay(new Vector3(0, c.pixelHeight, 0));
        Vector3 p1 = ray.origin + z * ray.direction;
        Gizmos.color = Color.red;
        Gizmos.DrawLine(ray.origin, p1);
        ray = c.ScreenPointToRay(new Vector3(c.pixelWidth, 0, 0));
        Vector3 p2 = ray.origin + z * ray.direction;
        Gizmos.color = Color.red;
        Gizmos.DrawLine(ray.origin, p2);
        ray = c.ScreenPointToRay(new Vector3(c.pixelWidth, c.pixelHeight, 0));
        Vector3 p3 = ray.origin + z * ray.direction;
        Gizmos.color = Color.red;
        Gizmos.DrawLine(ray.origin, p3);
    }
}
