/*
 * Directory variant of the shared 360 entry shape, adding no members of its own.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

public class Directory360Dto : FileOrDirectory360Dto;
