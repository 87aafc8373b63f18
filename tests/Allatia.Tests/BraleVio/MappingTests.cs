using System.IO;
using Mapping;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// The source-to-target mapping the mesh dialogs save as XML and read back.
    /// </summary>
    public class MappingTests
    {
        public class Code : MappingElement
        {
            public int Id;
            public Code() { Id = -1; }
            public Code(int id) { Id = id; }
            public override string Description { get { return "code " + Id; } }
            public override bool Equals(MappingElement other)
            {
                Code code = other as Code;
                return code != null && code.Id == Id;
            }
        }

        [Fact]
        public void SavedMappingIsReadBackAndAdoptedBySource()
        {
            Mapping<Code, Code> saved = new Mapping<Code, Code>();
            saved.Assignments.Add(new Assignment<Code, Code>(new Code(1), new Code(10)));
            saved.Assignments.Add(new Assignment<Code, Code>(new Code(2), new Code(20)));
            string path = Path.GetTempFileName();
            try
            {
                Assert.True(saved.WriteXML(path));
                Mapping<Code, Code> read;
                Assert.True(Mapping<Code, Code>.ReadXML(path, out read));

                Mapping<Code, Code> current = new Mapping<Code, Code>();
                current.Assignments.Add(new Assignment<Code, Code>(new Code(2), Assignment<Code, Code>.NoTarget));
                current.Assignments.Add(new Assignment<Code, Code>(new Code(3), Assignment<Code, Code>.NoTarget));
                current.ReadExisting(read);
                Assert.Equal(20, current.Assignments[0].Target.Id);
                Assert.Same(Assignment<Code, Code>.NoTarget, current.Assignments[1].Target);

                current.AllToDefault();
                Assert.Same(Assignment<Code, Code>.NoTarget, current.Assignments[0].Target);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MissingFileReadsAsEmptyMapping()
        {
            Mapping<Code, Code> read;
            Assert.False(Mapping<Code, Code>.ReadXML(Path.Combine(Path.GetTempPath(), "no_such_mapping.xml"), out read));
            Assert.Empty(read.Assignments);
        }
    }
}
