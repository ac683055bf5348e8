/*
 * A singleton base that instantiates a list of named objects over several frames and keeps them
 * for lookup by position. _Awake resets state to _e_init. A caller then uses init_loader to set
 * the parent and move to _e_ready, and adds prefab names. do_load starts a coroutine that calls
 * the overridable load_object for each name and collects the results. State moves through
 * _e_loading to _e_finish, or to _e_loading_error when a load fails or do_load is called out of
 * order. Destroying the singleton destroys every collected object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CYNOVIA.Common.Utils;
using UnityEngine;


namespace EVRARO.RL
{
    /// <summary>
    /// Self-referencing generic so NormalSingleton&lt;T&gt; hands out the concrete loader type.
    /// </summary>
    public abstract class loader_base<T> : NormalSingleton<T>, interface_loader
        where T : loader_base<T>
    {
        public abstract string group_name { get; }
        protected abstract string resource_path { get; }
        
        

        /// <summary>
        /// Number of names queued for loading, not the number of objects already loaded.
        /// </summary>
        public virtual int load_object_count
        {
            get { return m_list_load_objects.Count(); }
        }

        /// <summary>
        /// Progress counter while loading: it counts successful loads only and is set back to 0
        /// when the coroutine ends.
        /// </summary>
        public int current_index { get; protected set; }
        public e_loader_state current_state { get; protected set; }
        public virtual int res_seq { get { return 0; } }

        /// <summary>
        /// Returns the loaded object at position p_seq, or null when p_seq is at or past the end of
        /// the loaded list.
        /// </summary>
        public GameObject get_object(int p_seq)
        {
            if (m_list_res_objects.Count <= p_seq)
            {
                return null;
            }

            return m_list_res_objects[p_seq];
        }

        /// <summary>
        /// Must be called before do_load: it is what moves the state from _e_init to _e_ready.
        /// </summary>
        public void init_loader(Transform p_parent)
        {
            parent_transform = p_parent;
            current_state = e_loader_state._e_ready;
        }


        /// <summary>
        /// Virtual so a subclass can redirect where the parent is stored. check_parent and
        /// init_variable write the field directly instead.
        /// </summary>
        protected virtual Transform parent_transform
        {
            get { return m_parent_transform; }
            set { m_parent_transform = value; }
        }

        public GameObject[] arr_objects
        {
            get { return m_list_res_objects.ToArray(); }
        }

        public List<GameObject> list_objects
        {
            get { return m_list_res_objects; }
        }

        GameObject interface_loader.gameObject
        {
            get { return gameObject; }
        }


        private List<GameObject> m_list_res_objects;
        private Transform m_parent_transform;

        protected List<string> m_list_load_objects;


        /// <summary>
        /// Loading only starts from _e_ready. A call during loading, after finishing or before
        /// init_loader marks the loader _e_loading_error and returns.
        /// </summary>
        public virtual void do_load()
        {
            if (current_state != e_loader_state._e_ready)
            {
                current_state = e_loader_state._e_loading_error;
                return;
            }

            StartCoroutine(load_objects());
        }

        /// <summary>
        /// Runs at the singleton's Awake, so the lists exist before any name is added.
        /// </summary>
        protected override void _Awake()
        {
            init_variable();
        }

        /// <summary>
        /// Runs after init_loader if that was called in the same frame as creation; check_parent
        /// only fills a parent that is still null.
        /// </summary>
        protected virtual void Start()
        {
            check_parent();
        }

        /// <summary>
        /// Resets both lists, the parent, the counter and the state. State becomes _e_init, not
        /// _e_ready.
        /// </summary>
        protected virtual void init_variable()
        {
            m_parent_transform = null;

            m_list_res_objects = new List<GameObject>();

            current_index = 0;
            current_state = e_loader_state._e_init;

            m_list_load_objects = new List<string>();
        }

        /// <summary>
        /// Called by the coroutine only when no load failed. Subclasses can override it to react to
        /// completion.
        /// </summary>
        public virtual void on_load_finish()
        {
            current_state = e_loader_state._e_finish;
        }

        protected override void _Destroy()
        {
            release_objects();
        }

        /// <summary>
        /// Destroys every loaded object immediately, empties the list and drops it, then sets the
        /// state back to _e_ready.
        /// </summary>
        protected virtual void release_objects()
        {
            m_list_res_objects.ForEach((x) => DestroyImmediate(x));
            m_list_res_objects.Clear();
            m_list_res_objects = null;

            current_index = 0;
            current_state = e_loader_state._e_ready;
        }

        /// <summary>
        /// Queues names in order. Loaded objects keep that order, apart from names whose load
        /// fails.
        /// </summary>
        public void add_load_object_prefab_name(params string[] p_arr_prefab_name)
        {
            m_list_load_objects.AddRange(p_arr_prefab_name);
        }

        /// <summary>
        /// Base version yields null for every name, so a subclass must override it or every load
        /// counts as an error.
        /// </summary>
        protected virtual GameObject load_object(string p_prefab_name)
        {
            return null;
        }

        /// <summary>
        /// Falls back to the loader's own transform when no parent was given.
        /// </summary>
        private void check_parent()
        {
            if (m_parent_transform == null)
            {
                m_parent_transform = transform;
            }
        }

        /// <summary>
        /// Waits one end-of-frame before the first load, then one more after each success,
        /// spreading the work over frames.
        /// </summary>
        private IEnumerator load_objects()
        {
            current_state = e_loader_state._e_loading;
            current_index = 0;

            yield return Yielders.EndOfFrame;

            GameObject _z_obj = null;
            foreach (var _z_prefab_name in m_list_load_objects)
            {
                _z_obj = load_object(_z_prefab_name);

                // A failed name is skipped but the rest still load. With names A, B, C where B
                // fails, the list holds A and C at positions 0 and 1, and the state stays
                // _e_loading_error.
                if (_z_obj == null)
                {
                    current_state = e_loader_state._e_loading_error;
                    continue;
                }

                m_list_res_objects.Add(_z_obj);

                ++current_index;

                yield return Yielders.EndOfFrame;
            }

            // Any single failure suppresses on_load_finish, so the state never reaches _e_finish
            // for that run.
            if (current_state != e_loader_state._e_loading_error)
            {
                on_load_finish();
            }
            current_index = 0;
        }
    }
}
