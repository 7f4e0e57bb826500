/*
 * Maps manifest entries to local paths under the download root and to URLs on the asset host, and
 * decides whether an asset is already on disk. IsUpToDate checks for a hash file inside the
 * extracted folder for hashed archives, and for the local access path otherwise.
 */
using System;
using System.IO;
using Boxit.Model.Manifest;

namespace PocketShooter
{
	public class FileServiceHelper
	{
		private readonly string _downloadRoot;
		private readonly string _assetHost;

		public FileServiceHelper(string assetHost, string downloadRoot)
		{
			PSAssert.ValidString(assetHost, "assetHost");
			PSAssert.ValidString(downloadRoot, "downloadRoot");
			_downloadRoot = downloadRoot;
			_assetHost = assetHost;

			// The trailing slash lets AbsUrl prepend the host to a relative path by plain
			// concatenation.
			if (!_assetHost.EndsWith("/"))
			{
				_assetHost += "/";
			}
		}

		public string LocalPath(string path)
		{
			return Path.Combine(_downloadRoot, path);
		}

		public string LocalPath(SMManifestEntry asset)
		{
			return Path.Combine(_downloadRoot, asset.Path);
		}

		public string LocalAccessPath(SMManifestEntry asset)
		{
			return LocalPath(asset.LocalAccessPath);
		}

		public string HashFilePath(SMManifestEntry asset)
		{
			// Only archives that carry a hash get a hash-file path, named after the hash inside
			// their local access folder; all other assets give null.
			return !asset.IsArchive || !asset.HasHash ? null : Path.Combine(LocalAccessPath(asset), asset.Hash);
		}

		public string AbsUrl(string url)
		{
			// A URL already starting with the asset host is returned unchanged, so applying this
			// twice does not double the host.
			return url.StartsWith(_assetHost) ? url : $"{_assetHost}{url}";
		}

		public string AbsUrl(SMManifestEntry asset)
		{
			return $"{_assetHost}{asset.Path}";
		}

		public bool IsUpToDate(SMManifestEntry asset)
		{
			var hashFilePath = HashFilePath(asset);
			return hashFilePath == null ? FileHelper.PathExists(LocalAccessPath(asset)) : FileHelper.PathExists(hashFilePath);
		}
	}

	public class FileService : AbstractService, IFileService
	{
		public FileService(FileServiceHelper fsHelper, SMManifest rootManifest)
		{
		}
	}
}
