/*
 * Holds one template column: its name, a numeric id, a type code that defaults to "S", an optional
 * default value, and a width and height that stay null until a template supplies them.
 */
using System;

namespace ZalneLix.ContentBuilder
{
    public class ArticleTemplateXMLColumn
    {
        public ArticleTemplateXMLColumn()
        {
            Name = string.Empty;
            ID = 0;
            Type = "S";
            Width = null;
            Height = null;

        }
        public string Name { get; set; }
        public int ID { get; set; }
        public string Type { get; set; }
        public object Height { get; set; }
        public object Width { get; set; }
        public string DefaultValue { get; set; }
    }
}
