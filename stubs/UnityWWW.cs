// Stand-in for Unity's WWW, Caching and AssetBundle (UnityEngine): http(s) and file URLs read in the
// background a chunk a frame; an asset bundle is a zip archive.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		const int ChunkSize = 4096;

		Task<HttpResponseMessage> m_request;
		Stream m_stream;
		Task<int> m_read;
		readonly byte[] m_chunk = new byte[ChunkSize];
		readonly MemoryStream m_received = new MemoryStream();
		long m_length = -1;
		AssetBundle m_assetBundle;

		public bool isDone { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					m_stream = File.OpenRead(new Uri(url).LocalPath);
					m_length = m_stream.Length;
				}
				else m_request = s_client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
			}
			catch (Exception e) { Fail(e.Message); }
			if (!isDone) Engine.s_downloads.Add(this);
		}

		/// <summary>
		/// Ignores the version and caches nothing, so each call downloads anew, unlike Unity's
		/// cache.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public float progress
		{
			get { return isDone ? 1f : m_length > 0 ? (float)m_received.Length / m_length : 0f; }
		}

		public byte[] bytes { get { return m_received.ToArray(); } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public AssetBundle assetBundle
		{
			get
			{
				if (m_assetBundle == null && isDone && error == null) m_assetBundle = new AssetBundle(bytes);
				return m_assetBundle;
			}
		}

		/// <summary>Stops the download and releases what it holds.</summary>
		public void Dispose()
		{
			Engine.s_downloads.Remove(this);
			m_stream?.Dispose();
			m_received.Dispose();
		}

		void Fail(string message)
		{
			error = string.IsNullOrEmpty(message) ? "failed" : message;
			isDone = true;
			m_stream?.Dispose();
		}

		/// <summary>Takes in one chunk, waiting for it up to a frame of real time.</summary>
		internal void Pump()
		{
			int budget = (int)(Engine.FrameTime * 1000);
			try
			{
				if (m_stream == null)
				{
					if (!m_request.Wait(budget)) return;
					HttpResponseMessage response = m_request.Result;
					if (!response.IsSuccessStatusCode) { Fail(((int)response.StatusCode).ToString() + " " + response.ReasonPhrase); return; }
					m_length = response.Content.Headers.ContentLength ?? -1;
					m_stream = response.Content.ReadAsStream();
				}
				if (m_read == null) m_read = m_stream.ReadAsync(m_chunk, 0, ChunkSize);
				if (!m_read.Wait(budget)) return;
				int count = m_read.Result;
				m_read = null;
				if (count == 0)
				{
					isDone = true;
					m_stream.Dispose();
				}
				else m_received.Write(m_chunk, 0, count);
			}
			catch (AggregateException e) { Fail(e.InnerException.Message); }
			catch (Exception e) { Fail(e.Message); }
		}
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	public class AssetBundle : Object
	{
		readonly byte[] m_data;
		bool m_unloaded;

		public AssetBundle(byte[] data) { m_data = data; }

		/// <summary>The entry of that name, whatever its extension: .png a Texture2D, .wav an AudioClip,
		/// anything else a TextAsset.</summary>
		public Object LoadAsset(string assetName)
		{
			if (m_unloaded) return null;
			using (ZipArchive zip = new ZipArchive(new MemoryStream(m_data), ZipArchiveMode.Read))
			{
				ZipArchiveEntry entry = zip.Entries.FirstOrDefault(e => string.Equals(Path.GetFileNameWithoutExtension(e.Name), assetName, StringComparison.OrdinalIgnoreCase));
				if (entry == null) return null;
				MemoryStream content = new MemoryStream();
				using (Stream s = entry.Open()) s.CopyTo(content);
				byte[] data = content.ToArray();
				string name = Path.GetFileNameWithoutExtension(entry.Name);
				switch (Path.GetExtension(entry.Name).ToLowerInvariant())
				{
					case ".png":
						int width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
						int height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
						// Reads only the width and height from the header, so the texture carries
						// no pixels, while Unity's texture holds the image.
						return new Texture2D(width, height) { name = name };
					case ".wav":
						return new AudioClip { name = name };
					default:
						return new TextAsset(Encoding.UTF8.GetString(data)) { name = name };
				}
			}
		}

		/// <summary>
		/// Only makes later LoadAsset calls return null. Objects already loaded stay even when the
		/// argument is true, whereas Unity then destroys them.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_unloaded = true; }
	}
}
