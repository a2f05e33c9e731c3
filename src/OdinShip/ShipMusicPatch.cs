/*
 * Replaces the game's "sailing" music with Ogg Vorbis files placed beside the mod. A Harmony
 * postfix on MusicMan.UpdateMusic calls LoadShipMusic on each call until musicLoaded is set. That
 * method looks for osp_music*.ogg in the assembly's folder, and then in the first OSPMusic folder
 * found beneath it. It loads each file synchronously through UnityWebRequest and writes the clips,
 * full volume and an enabled flag into the matching NamedMusic entry by reflection. The postfix
 * also caches a FieldInfo for MusicMan's current-music field and reads that field on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using HarmonyLib;
using UnityEngine;
using UnityEngine.Networking;

namespace OdinShip
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [HarmonyPatch(typeof(MusicMan), nameof(MusicMan.UpdateMusic))]
    public static class ShipMusicPatch
    {
        // Flag para garantir que a música seja carregada apenas uma vez
        private static bool musicLoaded = false;

        // FieldInfo cacheado para o campo privado "m_currentMusic"
        private static FieldInfo m_currentMusicField;

        // O método Postfix será executado após a chamada original de UpdateMusic
        private static void Postfix(MusicMan __instance)
        {
            // Carrega e configura a música exclusiva na primeira execução do Postfix
            if (!musicLoaded)
            {
                // Runs again on every call while musicLoaded is false, which happens when files
                // were found but none loaded as a clip; the field lookup below repeats with it.
                LoadShipMusic(__instance);

                // Looks up the private field by name; the result is null if MusicMan has no such
                // field.
                m_currentMusicField = AccessTools.Field(typeof(MusicMan), "m_currentMusic");
                if (m_currentMusicField == null)
                {
                    // Returning here leaves the field null, so once musicLoaded is true, later
                    // calls skip both blocks.
                    return;
                }
            }

            if (m_currentMusicField != null)
            {
                // Reads the entry MusicMan is playing now; the cast expects a NamedMusic or null.
                MusicMan.NamedMusic current = (MusicMan.NamedMusic)m_currentMusicField.GetValue(__instance);
                if (current != null && current.m_name == "sailing")
                {
                }
            }
        }

        // Método que carrega o arquivo .ogg e configura a playlist da música do navio
        private static void LoadShipMusic(MusicMan musicMan)
        {
            // Localizar todos os .ogg, começando por 'osp_music' na pasta da DLL
            if (musicLoaded)
                return;

            // The search starts from the folder that holds this assembly, not from the game's
            // working directory.
            string dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Searches the top level only; the pattern matches names such as osp_music.ogg and
            // osp_music_2.ogg, and the order returned here becomes the clip order.
            string[] oggFiles = Directory.GetFiles(dllPath, "osp_music*.ogg", SearchOption.TopDirectoryOnly);

            // Caso não os tenha encontrado, procura na pasta 'OSPMusic'
            if (oggFiles.Length == 0)
            {
                string ospMusicPath = FindOSPMusicFolder(dllPath);
                if (!string.IsNullOrEmpty(ospMusicPath))
                {
                    oggFiles = Directory.GetFiles(ospMusicPath, "osp_music*.ogg", SearchOption.TopDirectoryOnly);
                }
            }

            // Caso não os encontre em nenhum dos locais
            if (oggFiles.Length == 0)
            {
                OdinShipPlugin.OdinShipLogger.LogInfo("[ShipMusicPatch] No 'osp_music*.ogg' file found.");
                OdinShipPlugin.OdinShipLogger.LogInfo("[ShipMusicPatch] The original navigation music will be used.");

                // Marking loading as done here stops the folder search from repeating on every
                // UpdateMusic call when no file exists.
                musicLoaded = true;
            }
            else
            {
                OdinShipPlugin.OdinShipLogger.LogInfo("[ShipMusicPatch] 'osp_music*.ogg' files found in: " + dllPath);

                List<AudioClip> clips = new List<AudioClip>();
                foreach (string oggFile in oggFiles)
                {
                    // Usa UnityWebRequest para carregar o AudioClip e aguarda a conclusão
                    string fileUri = "file://" + oggFile;
                    using UnityWebRequest request = UnityWebRequestMultimedia.GetAudioClip(fileUri, AudioType.OGGVORBIS);
                    // Blocks the calling thread, polling every 10 ms, until the request completes;
                    // the result and clip can only be read after isDone.
                    var op = request.SendWebRequest();
                    while (!op.isDone)
                    {
                        System.Threading.Thread.Sleep(10);
                    }

                    // A file that fails is logged and skipped, and the remaining files still load.
                    if (request.result != UnityWebRequest.Result.Success)
                    {
                        OdinShipPlugin.OdinShipLogger.LogError("[ShipMusicPatch] Error loading AudioClip from " + oggFile + ": " + request.error);
                    }
                    else
                    {
                        AudioClip clip = DownloadHandlerAudioClip.GetContent(request);
                        // A null clip is dropped without a log entry.
                        if (clip != null)
                        {
                            OdinShipPlugin.OdinShipLogger.LogInfo(string.Format("[ShipMusicPatch] AudioClip '{0}' loaded successfully. Duration: {1} seconds, Channels: {2}, Frequency: {3} Hz",
                                Path.GetFileName(oggFile), clip.length, clip.channels, clip.frequency));
                            clips.Add(clip);
                        }
                    }
                }

                // With no clips, musicLoaded stays false, so the whole search and load runs again
                // on the next UpdateMusic call.
                if (clips.Count == 0)
                {
                    OdinShipPlugin.OdinShipLogger.LogError("[ShipMusicPatch] No AudioClips were loaded successfully.");
                }
                else
                {
                    bool found = false;
                    // Only the first entry named "sailing" is changed; the break stops the loop
                    // after it.
                    foreach (MusicMan.NamedMusic music in musicMan.m_music)
                    {
                        if (music.m_name == "sailing")
                        {
                            found = true;
                            // Atualiza a playlist: substitui o conteúdo dos campos "m_clips", "m_volume" e "m_enabled"
                            AudioClip[] clipsArray = clips.ToArray();
                            // Each field is found by name and set only if it exists, so a missing
                            // field leaves that setting as it was; otherwise the entry gets the
                            // new clips, volume 1 and enabled true.
                            FieldInfo clipsField = AccessTools.Field(typeof(MusicMan.NamedMusic), "m_clips");
                            clipsField?.SetValue(music, clipsArray);
                            FieldInfo volumeField = AccessTools.Field(typeof(MusicMan.NamedMusic), "m_volume");
                            volumeField?.SetValue(music, 1f);
                            FieldInfo enabledField = AccessTools.Field(typeof(MusicMan.NamedMusic), "m_enabled");
                            enabledField?.SetValue(music, true);
                            break;
                        }
                    }

                    if (!found)
                    {
                        OdinShipPlugin.OdinShipLogger.LogError("[ShipMusicPatch] Song 'sailing' not found in MusicMan's playlist.");
                    }

                    // Set even when no "sailing" entry exists, so loading is not retried once
                    // clips have loaded.
                    musicLoaded = true;
                }
            }
        }

        // Busca de forma recursiva a pasta 'OSPMusic' dentro de 'basePath'
        private static string FindOSPMusicFolder(string basePath)
        {
            try
            {
                // Searches every subfolder, and the loop returns the first match; an access error
                // is caught below.
                string[] dirs = Directory.GetDirectories(basePath, "OSPMusic", SearchOption.AllDirectories);
                foreach (var dir in dirs)
                {
                    return dir;
                }
            }
            catch (Exception ex)
            {
                // The error is logged, and the caller treats the null result like a missing
                // folder.
                OdinShipPlugin.OdinShipLogger.LogError("[ShipMusicPatch] Error searching for folder 'OSPMusic': " + ex.Message);
            }
            return null;
        }
    }
}
