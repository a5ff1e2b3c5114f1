using System;
using System.Collections.Generic;
using System.Linq;

namespace BravaRex.Common
{
    /// <summary>
    /// Processor support shared by the field descriptions. Support is recorded against
    /// ProcessorInfo.Entries: a ProcessorModel.None entry stands for its whole family and goes to
    /// CompatibleFamilies, any other entry goes to CompatibleModels. Each rule adds to what earlier
    /// rules recorded and returns the field, so rules chain.
    /// </summary>
    public class FieldInfoBase<T> where T : FieldInfoBase<T>
    {
        public List<ProcessorFamily> CompatibleFamilies { get; } = new List<ProcessorFamily>();

        public List<KeyValuePair<ProcessorFamily, ProcessorModel>> CompatibleModels { get; } = new List<KeyValuePair<ProcessorFamily, ProcessorModel>>();

        /// <summary>
        /// Every known entry.
        /// </summary>
        public T SupportedByAll
        {
            get { return Support((family, entry) => true); }
        }

        public T ArrowLake
        {
            get { return SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client); }
        }

        /// <summary>
        /// The entries of the named families on the given platform type. None names no family, and
        /// two Nones name every family.
        /// </summary>
        public T SupportedBy(ProcessorFamily family1, ProcessorFamily family2, PlatformType platformType)
        {
            bool anyFamily = family1 == ProcessorFamily.None && family2 == ProcessorFamily.None;
            return Support((family, entry) => (anyFamily || family == family1 || family == family2) && entry.PlatformType == platformType);
        }

        /// <summary>
        /// Keeps only the recorded entries that meet the condition; when nothing was recorded
        /// before, records every entry that meets it.
        /// </summary>
        public T SupportedIf(Func<ProcessorInfo.ProcessorInfoEntry, bool> condition)
        {
            if (CompatibleFamilies.Count == 0 && CompatibleModels.Count == 0)
            {
                return Support((family, entry) => condition(entry));
            }

            CompatibleFamilies.RemoveAll(family => !condition(ProcessorInfo.Entries[family][ProcessorModel.None]));
            CompatibleModels.RemoveAll(model => !condition(ProcessorInfo.Entries[model.Key][model.Value]));
            return (T)this;
        }

        private T Support(Func<ProcessorFamily, ProcessorInfo.ProcessorInfoEntry, bool> includes)
        {
            foreach (var family in ProcessorInfo.Entries)
            {
                foreach (var model in family.Value.Where(m => includes(family.Key, m.Value)))
                {
                    if (model.Key == ProcessorModel.None)
                    {
                        if (!CompatibleFamilies.Contains(family.Key))
                        {
                            CompatibleFamilies.Add(family.Key);
                        }
                    }
                    else
                    {
                        var pair = new KeyValuePair<ProcessorFamily, ProcessorModel>(family.Key, model.Key);
                        if (!CompatibleModels.Contains(pair))
                        {
                            CompatibleModels.Add(pair);
                        }
                    }
                }
            }

            return (T)this;
        }
    }
}
