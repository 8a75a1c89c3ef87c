/*
 * Plain structs holding a voxel contour's vertices, region and area, and a mesh's vertices and
 * triangles.
 */
namespace Pathfinding.Voxels
{
    public struct VoxelContour
    {
        public int nverts;
        public int[] verts;
        public int[] rverts;
        public int reg;
        public int area;
    }

    public struct VoxelMesh
    {
        public Int3[] verts;
        public int[] tris;
    }
}
