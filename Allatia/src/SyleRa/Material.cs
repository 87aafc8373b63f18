/*
 * Describes a material by name, roughness and thickness, together with a list of Data rows, each
 * holding conductivity, permittivity and attenuation at one frequency. Rows are kept in the order
 * AddRow appends them, and DataRows exposes the live list, so callers can edit it directly.
 */
namespace SyleRa
{
	#region Using directives

	using System.Windows.Forms;


	using System.Collections.Generic;

	#endregion

	public class Material
	{
		public string Name { get { return m_Name; } set { m_Name = value; } }
		public double Roughness { get { return m_Roughness; } set { m_Roughness = value; } }
		public double Thickness { get { return m_Thickness; } set { m_Thickness = value; } }
		
		public List<Data> DataRows { get { return m_DataRows; } }

		/// <summary>
		/// Indexes DataRows directly, so an index outside the list throws as List&lt;T&gt; does.
		/// </summary>
		public Data this[int index]
		{
			get { return m_DataRows[index]; }
		}

		public class Data
		{
			public double Frequency { get { return m_Frequency; } set { m_Frequency = value; } }
			public double Conductivity { get { return m_Conductivity; } set { m_Conductivity = value; } }
			public double Permittivity { get { return m_Permittivity; } set { m_Permittivity = value; } }
			public double Attenuation { get { return m_Attenuation; } set { m_Attenuation = value; } }

			/// <summary>
			/// A Data row built with the parameterless constructor starts at
			/// ObstacleMaterialFile.MIN_FREQUENCY with these fixed electrical values.
			/// </summary>
			private double m_Frequency = ObstacleMaterialFile.MIN_FREQUENCY;
			private double m_Conductivity = 1.0;
			private double m_Permittivity = 15.0;
			private double m_Attenuation = 0.1;

			public Data()
			{
			}
			public Data(double frequency, double conductivity, double permittivity, double attenuation)
			{
				m_Frequency = frequency;
				m_Conductivity = conductivity;
				m_Permittivity = permittivity;
				m_Attenuation = attenuation;
			}
		}

		private string m_Name = ""; //Name of the material
		private double m_Roughness = 0.01; //Roughness in meters
		private double m_Thickness = 0.1; //Thickness in meters
		private List<Data> m_DataRows = new List<Data>();
		public void AddRow(double frequency, double conductivity, double permittivity, double attenuation)
		{
			Material.Data data = new Material.Data(frequency, conductivity, permittivity, attenuation);
			m_DataRows.Add(data);
		}
	}
}
