/*
 * Builds a plain-text summary of a repository item. A file whose info has a "Revision" entry gets
 * three lines: size, modified time and revision. Any other file gets a modified date and, on a
 * second line, its size, with labels taken from its FileTypeBase, but only when that type has a
 * non-empty description. A folder gets "Created on " and its creation time. Any other item, or a
 * file without FileInfo, yields an empty string.
 */
using System;
using System.Linq;
using System.Text;
using Seagull.Repository;
using Seagull.Framework.Utility;
using PrintStation.DocumentLibrary.FileTypes;
using PrintStation.DocumentLibrary.Utils;
using Seagull.Framework.Utility.Time;

namespace PrintStation
{
	public class DocumentInfomationFormatter : IDocumentInformationFormatter
	{
		public string GenerateDocumentInformation(RepositoryItem item)
		{
			StringBuilder strBuilder = new StringBuilder();

			RepositoryFile file = item as RepositoryFile;
			if (file != null)
			{
				if (file.FileInfo != null)
				{
					if (file.FileInfo.ContainsKey("Revision"))
					{
						// "Size" is read as an int and widened to long for ToHumanReadableBytes.
						strBuilder.AppendLine(Properties.Resources.Control_FileSize + " " + ToHumanReadableBytes(file.FileInfo.GetPropertyValue<int>("Size")));
						strBuilder.AppendLine(Properties.Resources.Control_DateModified + " " + file.FileInfo.GetPropertyValue<DateTime>("ModifiedTime").ToString());
						strBuilder.AppendLine(Properties.Resources.ToolTip_Revision + " " + file.FileInfo.GetPropertyValue<int>("Revision"));
					}
					else
					{
						string stringSize = string.Empty;
						FileTypeBase fileType = null;

						if (file.FileInfo.ContainsKey("Length"))
						{
							// This provider keeps its default byte suffix, unlike
							// ToHumanReadableBytes, which sets the resource suffix.
							stringSize = string.Format(new FileSizeFormatProvider(), "{0:fs}", file.FileInfo.GetPropertyValue<long>("Length"));
						}

						if (file.FileInfo.ContainsKey("FileType"))
							fileType = file.FileInfo.GetPropertyValue<FileTypeBase>("FileType");

						if (fileType != null)
						{
							string description = fileType.GetStringDescription(file.FullName);
							
							// A missing file type or an empty description appends nothing, leaving
							// the size computed above unused.
							if (!string.IsNullOrEmpty(description))
							{
								strBuilder.Append(fileType.StringDateModified + " ");

								DateTime? modifiedTime = RepositoryHelper.GetLastModifiedTime(file);
								if (modifiedTime != null)
									strBuilder.Append(modifiedTime.Value.ToShortDateString());

								if (!string.IsNullOrEmpty(stringSize))
								{
									// Joined with "\n" rather than AppendLine, and nothing follows
									// the size line.
									strBuilder.Append("\n");
									strBuilder.Append(fileType.StringFileSize + " " + stringSize);
								}
							}
						}
					}
				}
			}
			else
			{
				RepositoryFolder folder = item as RepositoryFolder;
				if (folder != null)
				{
					string created = string.Empty;

					if (folder.DirectoryInfo.ContainsKey("CreationTime"))
					{
						DateTime createdLoc = folder.DirectoryInfo.GetPropertyValue<DateTime>("CreationTime");
						created = createdLoc.ToString();
					}
					else if (folder.DirectoryInfo.ContainsKey("CreatedTime"))
					{
						created = folder.DirectoryInfo.GetPropertyValue<DateTime>("CreatedTime").ToString();
					}
					
					// The label is appended even when neither time key exists, giving "Created on
					// " with nothing after it.
					strBuilder.Append("Created on " + created);
				}
			}

			return strBuilder.ToString();
		}

		private static string ToHumanReadableBytes(long bytes)
		{
			FileSizeFormatProvider fp = new FileSizeFormatProvider();
			fp.ByteSuffix = Properties.Resources.FileSize_Bytes_Suffix;
			return string.Format(fp, "{0:fs}", bytes);
		}
	}
}
