using System.Linq;
using System.Windows.Forms;

namespace AMeshModel {
	/// <summary>
	/// Class graphElement Gives a single element of a graph.  That is
	/// an edge from (A,B)
	/// </summary>
	public class graphElement {
		/// <summary>
		/// graphElement(ii,jj) <- ii is the head of the graph and jj is the tail.
		/// </summary>
		/// <param name="ii"></param>
		/// <param name="jj"></param>
		public int head;
		public int tail;
		/// <summary>
		/// Keeps ii as head and jj as tail exactly as given, so order matters and nothing is
		/// checked.
		/// </summary>
		public graphElement(int ii, int jj){
			head = ii;
			tail = jj;
		}
	}
}
