using System;

namespace QuateBex
{
    /// <summary>
    /// The program's saved parameters: the import templates, held by template index. Each index
    /// holds one kind of template, a single order or a cut list one.
    /// </summary>
    [Serializable]
    public class PersistentParametersV1100
    {
        public const int MaxTemplates = 20;

        private TemplateDataType[] TemplateTypes = new TemplateDataType[MaxTemplates];
        private SingleOrderTemplateDataV1100[] SOTemplates = new SingleOrderTemplateDataV1100[MaxTemplates];
        private CutlistTemplateDataV1100[] MOTemplates = new CutlistTemplateDataV1100[MaxTemplates];

        // Columns a cut list template needs before a file can be imported through it
        private static readonly CutlistLineItemColumnIDV1100[] RequiredCutlistFields = {
                CutlistLineItemColumnIDV1100.OrderID,
                CutlistLineItemColumnIDV1100.PartID,
                CutlistLineItemColumnIDV1100.QuantityRequired,
                CutlistLineItemColumnIDV1100.NominalWidth,
                CutlistLineItemColumnIDV1100.NominalHeight
                                                                        };

        private bool IsValidIndex(int TemplateIndex)
        {
            return (TemplateIndex >= 0) && (TemplateIndex < MaxTemplates);
        }

        //----------------------------------------------------
        // Single order template at the index. Where none was saved yet an empty one is given, so
        // a new template can be configured; false for an index outside the store.
        //----------------------------------------------------
        public bool GetSOTemplateData(int TemplateIndex, out SingleOrderTemplateDataV1100 TemplateData)
        {
            TemplateData = null;
            if (!IsValidIndex(TemplateIndex)) return false;

            if (TemplateTypes[TemplateIndex] == TemplateDataType.SOData) TemplateData = SOTemplates[TemplateIndex];
            else TemplateData = new SingleOrderTemplateDataV1100();
            return true;
        }

        public bool SaveSOTemplateData(int TemplateIndex, SingleOrderTemplateDataV1100 TemplateData)
        {
            if (!IsValidIndex(TemplateIndex)) return false;

            TemplateTypes[TemplateIndex] = TemplateDataType.SOData;
            SOTemplates[TemplateIndex] = TemplateData;
            MOTemplates[TemplateIndex] = null;
            return true;
        }

        //----------------------------------------------------
        // Cut list template at the index, given as GetSOTemplateData gives its own
        //----------------------------------------------------
        public bool GetMOTemplateData(int TemplateIndex, out CutlistTemplateDataV1100 TemplateData)
        {
            TemplateData = null;
            if (!IsValidIndex(TemplateIndex)) return false;

            if (TemplateTypes[TemplateIndex] == TemplateDataType.MOData) TemplateData = MOTemplates[TemplateIndex];
            else TemplateData = new CutlistTemplateDataV1100();
            return true;
        }

        public bool SaveMOTemplateData(int TemplateIndex, CutlistTemplateDataV1100 TemplateData)
        {
            if (!IsValidIndex(TemplateIndex)) return false;

            TemplateTypes[TemplateIndex] = TemplateDataType.MOData;
            MOTemplates[TemplateIndex] = TemplateData;
            SOTemplates[TemplateIndex] = null;
            return true;
        }

        //----------------------------------------------------
        // True when the template at the index has what an import needs. Otherwise MissingFields
        // names the fields it lacks, comma separated. A single order template counts as
        // configured; an index with no template lacks every cut list field.
        //----------------------------------------------------
        public bool IsSelectedTemplateConfigured(out string MissingFields, int TemplateIndex)
        {
            MissingFields = "";
            if (IsValidIndex(TemplateIndex) && TemplateTypes[TemplateIndex] == TemplateDataType.SOData) return true;

            CutlistTemplateDataV1100 TemplateData;
            GetMOTemplateData(TemplateIndex, out TemplateData);

            foreach (CutlistLineItemColumnIDV1100 Field in RequiredCutlistFields)
            {
                if (TemplateData == null || TemplateData.GetColumn(Field) == -1)
                {
                    if (MissingFields.Length > 0) MissingFields += ", ";
                    MissingFields += CutlistTemplate.GetFieldName(Field);
                }
            }
            return MissingFields.Length == 0;
        }
    }
}
