/*
 * Plain, settable transfer shape for a check set; ModelExtensions.ToCheckSet copies all ten of its
 * properties, in declaration order, into the CheckSet constructor, so adding a property here needs
 * a matching change there.
 */
using System;
using Autodesk.ValidationTool.DataModel.V1.Model;

namespace Autodesk.ValidationTool.DataModel.V1.Dto
{
    public class CheckSetDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public CheckSetSource Source { get; set; }
        public string Url { get; set; }
        public string S3Key { get; set; }
        public string ImagePath { get; set; }
        public DateTime LastUpdate { get; set; }
        public bool AllowRequired { get; set; }
    }
}
