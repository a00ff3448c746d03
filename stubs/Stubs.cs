// A plain stand-in for the game, Monocle and Everest, with working On hooks and DynamicData:
// only what the mod calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Celeste;
using Monocle;
using World = Celeste.Overworld;

namespace Monocle {
    public class Scene {
        public RendererList RendererList = new();
    }

    public class RendererList {
        public List<Renderer> Renderers = new();
        public void MoveToFront(Renderer renderer) { Renderers.Remove(renderer); Renderers.Add(renderer); }
    }

    public class Renderer { }

    public class HiresRenderer : Renderer {
        public virtual void RenderContent(Scene scene) { }
        /// <summary>
        /// BeginRender and EndRender do nothing in this stub, while Monocle's begin and end the
        /// sprite batch for hi-res drawing.
        /// </summary>
        public void BeginRender() { }
        public void EndRender() { }
    }

    public class MTexture(string id) {
        /// <summary>
        /// Draw writes the id and the alpha byte to the console instead of drawing the texture as
        /// Monocle does.
        /// </summary>
        public void Draw(Vector2 position, Vector2 origin, Color color) => Console.WriteLine($"{id} {color.A}");
    }

    public class Atlas {
        public MTexture this[string id] => File.Exists($"{AppContext.BaseDirectory}Graphics/Atlases/Gui/{id}.png") ? new(id) : throw new FileNotFoundException(id);
    }

    public static class GFX { public static Atlas Gui = new(); }
}

namespace Celeste {
    public class Overworld : Scene {
        public Oui Last, Next, Current;

        // Hooks get the empty original as orig.
        public Overworld(OverworldLoader loader) => On.Celeste.Overworld.ctor?.Invoke((self, loader) => { }, this, loader);
        public void Begin() => On.Celeste.Overworld.Begin?.Invoke(self => { }, this);
    }

    public class OverworldLoader { }
    public class Oui { }
    public class OuiTitleScreen : Oui { public float alpha; }
    public class ScreenWipe : Renderer { public float Percent; }
}

namespace Celeste.Mod {
    public abstract class EverestModule { public abstract void Load(); public abstract void Unload(); }

    public enum LogLevel { Info }
    /// <summary>
    /// SetLogLevel ignores both arguments, unlike Everest, which sets the level for that tag.
    /// </summary>
    public static class Logger { public static void SetLogLevel(string tag, LogLevel level) { } }
}

namespace Celeste.Mod.Core {
    public class CoreModuleSettings { public bool ShowEverestTitleScreen; }
    public static class CoreModule { public static CoreModuleSettings Settings = new(); }
}

namespace On.Celeste {
    public static class Overworld {
        public delegate void orig_ctor(World self, OverworldLoader loader);
        public delegate void hook_ctor(orig_ctor orig, World self, OverworldLoader loader);
        public delegate void orig_Begin(World self);
        public delegate void hook_Begin(orig_Begin orig, World self);
        public static hook_ctor ctor;
        public static hook_Begin Begin;
    }
}

namespace MonoMod.Utils {
    public class DynamicData : Dictionary<string, object> {
        private static readonly ConditionalWeakTable<object, DynamicData> All = new();
        public static DynamicData For(object obj) => All.GetOrCreateValue(obj);
        public void Set(string name, object value) => this[name] = value;
        public T Get<T>(string name) => (T)this[name];
    }
}
