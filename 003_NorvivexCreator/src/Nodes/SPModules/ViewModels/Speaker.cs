namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    /// <summary>A speaker model that a speaker-tuned module offers, by its place in the list and its name.</summary>
    public class Speaker
    {
        public Speaker(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>An amplifier model that SmartBass offers, by its place in the list and its name.</summary>
    public class Amplifier
    {
        public Amplifier(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
