/*
 * Draws an editor test of circle collision. Each gizmo pass derives unit tangents and side normals
 * for the right and left edges of a quad set by four transforms, draws the quad, and tests the
 * circle at center against it with GameUtil.Intersect. It then tests the circle against a fixed
 * AABB, drawing the box red on a hit and yellow otherwise, and logs a pass counter with the quad
 * result and direction.
 */
using UnityEngine;

public class CollisionTest : MonoBehaviour
{
    public float radius = 3f;

    public Transform ptr;
    public Transform pbr;
    public Transform ptl;
    public Transform pbl;
    public Transform center;

    private GameUtil.IntersectDirection intDir;

    private Vector3 nr = new Vector3();
    private Vector3 tr = new Vector3();
    private Vector3 nl = new Vector3();
    private Vector3 tl = new Vector3();
    private Vector3 vec = new Vector3();
    private Vector3 normal = new Vector3();
    private float penetration;
    private bool collide;
    
    private AABB bb = new AABB();
    
    
    /// <summary>
    /// Static, so one counter is shared by every CollisionTest instance and keeps counting across
    /// passes.
    /// </summary>
    static int vCount = 0;
    //---------------------------------------------------
    // Use this for initialization
    //---------------------------------------------------
    void Start()
    {
       
    }

    //---------------------------------------------------
    // Update is called once per frame
    //---------------------------------------------------
    void Update()
    {
    
    }

    //---------------------------------------------------
    // Draw
    //---------------------------------------------------
    void OnDrawGizmos()
    {
        // vec.z is never written and stays 0, so Normalize works on the XY edge direction only.
        vec.x = ptr.position.x - pbr.position.x;
        vec.y = ptr.position.y - pbr.position.y;
        vec.Normalize();

        tr.x = vec.x;
        tr.y = vec.y;

        // The right normal is the tangent turned clockwise: a tangent of (0,1) gives (1,0).
        nr.x = vec.y;
        nr.y = -vec.x;

        vec.x = ptl.position.x - pbl.position.x;
        vec.y = ptl.position.y - pbl.position.y;
        vec.Normalize();

        tl.x = vec.x;
        tl.y = vec.y;

        // The left normal is turned the other way: a tangent of (0,1) gives (-1,0). Two parallel
        // upward edges therefore get normals pointing in opposite directions.
        nl.x = -vec.y;
        nl.y = vec.x;

        // Drawing happens before Intersect, so the magenta line in DrawShapes uses normal and
        // penetration from the previous pass, which are both zero on the first pass.
        DrawShapes();
        
        vCount++;
        
        // The corners, normals and tangents computed above go in with the circle, and intDir,
        // normal and penetration are filled by the call for the log line and the next draw.
        collide = GameUtil.Intersect(ptr.position, pbr.position, ptl.position, pbl.position, nr, tr, nl, tl, center.position, radius, out intDir, out normal, out penetration, false, false);
            

        // The box is rebuilt every pass around (50,40) with half sizes 23 and 12, so it covers x
        // 27 to 73 and y 28 to 52.
        bb.center = new Vector2(50, 40);
        bb.halfSizeX = 23;
        bb.halfSizeY = 12;

        if(GameUtil.Intersect(center.position, radius, bb)) {
            GameUtil.DrawGizmoAABB(bb, Color.red);
        } else {
            GameUtil.DrawGizmoAABB(bb, Color.yellow);
        }
        Debug.Log(vCount + ":  " + collide + "   " + intDir);
             
        

    }

    private void DrawShapes()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(ptr.position, pbr.position);
        Gizmos.DrawLine(pbr.position, pbl.position);
        Gizmos.DrawLine(pbl.position, ptl.position);
        Gizmos.DrawLine(ptl.position, ptr.position);
    

        Gizmos.color = Color.red;

        // Each edge normal is drawn 30 units long from both ends of its edge.
        Gizmos.DrawLine(ptr.position, ptr.position + nr * 30);
        Gizmos.DrawLine(pbr.position, pbr.position + nr * 30);

        Gizmos.DrawLine(ptl.position, ptl.position + nl * 30);
        Gizmos.DrawLine(pbl.position, pbl.position + nl * 30);

        // Plain vertical lines are drawn as well: up from the top corners, down from the bottom
        // corners.
        Gizmos.DrawLine(ptr.position, ptr.position + (new Vector3(0, 1)) * 30);
        Gizmos.DrawLine(ptl.position, ptl.position + (new Vector3(0, 1)) * 30);
        
        Gizmos.DrawLine(pbr.position, pbr.position + (new Vector3(0, -1)) * 30);
        Gizmos.DrawLine(pbl.position, pbl.position + (new Vector3(0, -1)) * 30);
        
        Utils.DrawXYCircleGizmo(center.position, radius, Color.blue);
        
        Gizmos.color = Color.magenta;
        // The magenta line runs from the circle centre along normal, scaled by penetration.
        Gizmos.DrawLine(center.position, center.position + normal * penetration); 

    }
}
