using System.Collections.Generic;
using AMeshModel;

namespace AutoRouterPlacement
{
	/// <summary>
	/// We use this class in our code to provide a unified interface to
	/// both the new model where many things are in ModelParameters
	/// and the old model, where they are all global.
	/// This is a bit of a duplication, but will let us not explicitly
	/// belabor the issues.
	/// </summary>
	public class ModelHolder
	{

		bool doingAGridStudy;
		public bool DoingAGridStudy { get { return doingAGridStudy; } set { doingAGridStudy = value; } }

		/// <summary>
		/// true only for the constructor that takes name lists directly.
		/// </summary>
		internal bool isMulti;
		public bool IsMultiPoint() { return isMulti; }

		public ModelParameters model;
		public List<string> template_names = new List<string>();
		public List<string> group_names = new List<string>();
		public string towerPath = "";

		public ModelHolder(ModelParameters _model)
		{
			isMulti = false;
			model = _model;
			template_names = _model.template_names;
			// in single model mode group names come from the transmitter lookup rather than from
			// the model.
			group_names = TransmitterLookup.GetAllGroupNames();
		}

		public ModelHolder(List<string> _template_names, List<string> _group_names, string _towerPath)
		{
			// multipoint mode builds an empty ModelParameters, so code reading model still gets an
			// object, not null.
			isMulti = true;
			model = new ModelParameters();
			template_names = _template_names;
			group_names = _group_names;
			towerPath = _towerPath;
		}
	}
}
