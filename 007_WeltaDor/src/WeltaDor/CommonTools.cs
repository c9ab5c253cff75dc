/*
 * Reads and writes one boolean field on an element through Revit extensible storage. The schema is
 * looked up by its name with dots and hyphens removed. The getter returns false on any failure,
 * and the setter creates the schema when it is missing, inside its own transaction.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Visual;
using System.Xml.Serialization;
using System.Windows;
using Autodesk.Revit.DB.ExtensibleStorage;

using System.Xml.Schema;

using ExternalAppUI;
using LbImportHoles;
namespace WeltaDor
{
    public class CommonTools
    {
        public static bool GetElementBoolEntity(Element ele, string sSchemaName, string sFieldName, ref bool bFlag)
        {
            try
            {
                Document doc = ele.Document;
                if (null == doc)
                {
                    return false;
                }

                // Example: "Lb.Hole-Flag" becomes "LbHoleFlag". Both methods strip the name the
                // same way, so the getter finds the schema the setter made.
                string sSchemaTemp = sSchemaName.Replace(".", "");
                sSchemaTemp = sSchemaTemp.Replace("-", "");
                var schemas = Schema.ListSchemas();

                foreach (var schema in schemas)
                {
                    if (schema.SchemaName == sSchemaTemp)
                    {
                        // If several schemas share the name, only those with a valid entity on
                        // this element count, and the first such schema wins.
                        Entity entity = ele.GetEntity(schema);
                        if (entity.IsValid())
                        {
                            // Any exception, including a missing field, is caught below and the
                            // method returns false with bFlag unchanged.
                            bFlag = entity.Get<bool>(sFieldName);
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            { }
            return false;
        }

        public static void SetElementBoolEntity(Element ele, string sSchemaName, string sFieldName, bool bFlag)
        {
            Document doc = ele.Document;
            if (null == doc)
            {
                return;
            }

            string sSchemaTemp = sSchemaName.Replace(".", "");
            sSchemaTemp = sSchemaTemp.Replace("-", "");
            Schema schemaSetto = null;
            var schemas = Schema.ListSchemas();

            foreach (var schema in schemas)
            {
                if (schema.SchemaName == sSchemaTemp)
                {
                    schemaSetto = schema;
                    break;
                }
            }

            // The setter opens its own transaction, outside the try, so it can't be called while
            // another transaction is open on the document.
            Transaction t = new Transaction(doc, "schema");
            t.Start();
            try
            {
                if (null == schemaSetto)
                {
                    // A new schema gets a fresh random GUID and only the single field sFieldName.
                    // If an existing schema lacks that field, Set throws and the change is rolled
                    // back.
                    SchemaBuilder sb = new SchemaBuilder(Guid.NewGuid());
                    sb.SetSchemaName(sSchemaTemp);
                    sb.AddSimpleField(sFieldName, typeof(Boolean));
                    schemaSetto = sb.Finish();
                }


                Entity entity = ele.GetEntity(schemaSetto);
                if (!entity.IsValid())
                {
                    entity = new Entity(schemaSetto);
                }

                entity.Set(sFieldName, bFlag);
                ele.SetEntity(entity);

                t.Commit();
            }
            catch (Exception e)
            {
                // Any failure undoes the whole transaction, including a schema created in it, and
                // the exception is not passed on.
                t.RollBack();
            }
        }

    }

}
