/*
 * Holds the settings for generating points and is shaped for XML serialization. Each enum field is
 * marked XmlIgnore and persisted through an int property whose setter accepts only values defined
 * by that enum. Paths are persisted in tokenized form, while the XmlIgnore path properties convert
 * through DataPath on every get and set. The copy constructor copies every setting, but the new
 * instance shares the source's density mapping object rather than getting its own.
 */
using ALLATIA.Util;

using System;
using System.Xml.Serialization;

namespace AMeshModel
{
    public class CreatePointsParameters
    {
        public string tokenizedPolygonFilepath = "";
        public int numberPts = 22000;
        public bool useSAB;
        /// <summary>
        /// Not written to XML directly; BoundaryTypeAsInt carries this value through serialization.
        /// </summary>
        [XmlIgnore] public BoundaryType boundaryType;
        public double boundarySpacing = 5.0;
        public string tokenizedBNAStreetsDirectory = "";
        public double streetsSetbackStdDev = 1.0;
        public int streetsSetbackMean = 30;
        public bool streetsOutsideBuildingsOnly;
        public int streetsBuildingSetbackMean = 2;
        [XmlIgnore] public BuildingType buildingType = BuildingType.Inside;
        public double buildingsSetbackMean = 2.0;
        public double buildingsSetbackStdDev = 10.0;
        public double buildingsSpacing = 5.0;
        [XmlIgnore] public GenerationSourceType generationSourceType;
        /// <summary>
        /// Private, so only the DensityMapping property reads and writes it during serialization.
        /// </summary>
        private Mapping.NumericMapping<BCWrapper> densityMapping = new Mapping.NumericMapping<BCWrapper>();
        
        /// <summary>
        /// Excluded from XML so that only tokenizedPolygonFilepath is stored. Reading detokenizes
        /// the stored form, and assigning tokenizes the new value.
        /// </summary>
        [XmlIgnore]
        public string PolygonFilepath
        {
            get
            {
                return DataPath.Detoken(tokenizedPolygonFilepath);
            }

            set
            {
                // A null assignment is ignored, so the previous tokenized path is kept.
                if (value != null)
                {
                    tokenizedPolygonFilepath = DataPath.Tokenize(value);
                }
            }
        }

        public int BoundaryTypeAsInt
        {
            get
            {
                return (int)boundaryType;
            }

            set
            {
                // An int that matches no BoundaryType member is dropped silently and leaves
                // boundaryType unchanged, so a bad stored value falls back to whatever was already
                // set.
                if (Enum.IsDefined(typeof(BoundaryType), value))
                {
                    boundaryType = (BoundaryType)value;
                }
            }
        }

        [XmlIgnore]
        public string BNAStreetsDirectory
        {
            get
            {
                return DataPath.Detoken(tokenizedBNAStreetsDirectory);
            }
            set
            {
                if (value != null)
                {
                    tokenizedBNAStreetsDirectory = DataPath.Tokenize(value);
                }
            }
        }
  
        public int BuildingTypeAsInt
        {
            get
            {
                return (int)buildingType;
            }

            set
            {
                if (Enum.IsDefined(typeof(BuildingType), value))
                {
                    buildingType = (BuildingType)value;
                }
            }
        }

        public int GenerationSourceTypeAsInt
        {
            get
            {
                return (int)generationSourceType;
            }

            set
            {
                if (Enum.IsDefined(typeof(GenerationSourceType), value))
                {
                    generationSourceType = (GenerationSourceType)value;
                }
            }
        }

        public Mapping.NumericMapping<BCWrapper> DensityMapping
        {
            get
            {
                // Restores a fresh mapping if the field is null, so callers always get a non-null
                // object.
                if (densityMapping == null)
                {
                    densityMapping = new Mapping.NumericMapping<BCWrapper>();
                }
                return densityMapping;
            }

            set
            {
                if (value != null) { densityMapping = value; }
            }
        }

        public CreatePointsParameters() { }

        public CreatePointsParameters(CreatePointsParameters cpp)
        {
            // Going through the property detokenizes the source path and then tokenizes it again,
            // rather than copying the raw field.
            PolygonFilepath = cpp.PolygonFilepath;
            numberPts = cpp.numberPts;
            useSAB = cpp.useSAB;
            generationSourceType = cpp.generationSourceType;
            boundaryType = cpp.boundaryType;
            boundarySpacing = cpp.boundarySpacing;
            BNAStreetsDirectory = cpp.BNAStreetsDirectory;
            streetsSetbackStdDev = cpp.streetsSetbackStdDev;
            streetsSetbackMean = cpp.streetsSetbackMean;
            streetsOutsideBuildingsOnly = cpp.streetsOutsideBuildingsOnly;
            streetsBuildingSetbackMean = cpp.streetsBuildingSetbackMean;
            buildingType = cpp.buildingType;
            buildingsSetbackMean = cpp.buildingsSetbackMean;
            buildingsSetbackStdDev = cpp.buildingsSetbackStdDev;
            buildingsSpacing = cpp.buildingsSpacing;
            // Only the reference is assigned, so both instances share one mapping and an edit to
            // it through either one affects the other.
            DensityMapping = cpp.DensityMapping;
        }
    }
}
