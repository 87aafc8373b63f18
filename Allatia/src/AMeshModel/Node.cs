using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.LatLng;


namespace AMeshModel
{
    /// <summary>
    /// Node ops convenientlies use index, not target.
    /// </summary>
    public class Node<T> where T : LatLongPt
    {
        public T dataPoint;
        public int index;
        public List<Node<T>> neighbors = new List<Node<T>>();
       
        public Node(T dataPoint, int index) {
            this.dataPoint = dataPoint;
            this.index = index;
        }
        /// <summary>
        /// Convenience only. Node.dataPoint, T, is mainly for 2D plotting.
        /// </summary>
        public static List<int[]> MeshToIndex(List<Node<T>> mesh) {
            List<int[]> meshI = new List<int[]>(mesh.Count);
            int[] nbrs;
            foreach (Node<T> node in mesh) {
                nbrs = node.neighbors.Select(x => x.index).ToArray();
                meshI.Add(nbrs);
            }
            return meshI;
        }
        
    }
}
