/*
 * Keeps the product list in a static ProductList that is read from and written to the XML file at
 * OBSConst.PRODUCTS_FILE. init must run first; until then Products is null, and addProduct and
 * removeProduct do nothing. Those two methods change only the in-memory list, and saveProducts
 * writes the whole list back. When the file is missing or fails to load, createMasterProduct
 * builds a list holding one entry named LicenceManager.ProductName and saves it.
 * synchronizeProductsWithPlugins adds that entry and one entry per non-free plugin, then saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OPI;
using DRADEZA;


namespace TalraZo
{
    /// <summary>
    /// Methode utilitaire permettant de lire le fichier de configuration des produits aves leurs plugins
    /// </summary>
    public static class ProductManager
    {
        /// <summary>
        /// Liste des produits
        /// </summary>
        public static ProductList Products { get; private set; }

        /// <summary>
        /// Charger le fichier xml de des produits
        /// </summary>
        public static void init()
        {
            try
            {
                // This check chooses between loading and creating. A file that exists but cannot
                // be read or parsed goes to the catch instead, and once createMasterProduct saves,
                // that file is replaced by a list holding only the master product.
                if(File.Exists(OBSConst.PRODUCTS_FILE))
                {
                    Products = ObjectXMLSerializer<ProductList>.Load(OBSConst.PRODUCTS_FILE);
                    LogFileManager.Info(string.Format("Load Product File {0}", new FileInfo(OBSConst.PRODUCTS_FILE).Name), typeof(ProductManager));
                }
                else
                {
                    createMasterProduct();
                    LogFileManager.Info(string.Format("Product file doesn't exists, new product file is created "), typeof(ProductManager));
                }
                
            }
            catch (Exception e)
            {
                // Products keeps whatever value it had before the failed load, which is null on a
                // first call. createMasterProduct starts a new list only when Products is null.
                LogFileManager.Error("", typeof(ProductManager), e);
                createMasterProduct();
                LogFileManager.Info(string.Format("Error occurred when loading Product file {0}, new product file is created ", OBSConst.PRODUCTS_FILE), typeof(ProductManager));
            }
        }

        /// <summary>
        /// Sauvegarder la liste des produits
        /// </summary>
        public static void saveProducts()
        {
            try
            {
                // Calling this before init stores an empty list in Products and writes that list
                // to the file. Failures are logged and not rethrown, so callers get no signal that
                // the write failed.
                if (Products == null)
                    Products = new ProductList();

                ObjectXMLSerializer<ProductList>.Save(Products, OBSConst.PRODUCTS_FILE);
            }
            catch (Exception e)
            {
                LogFileManager.Error("",typeof(ProductManager), e);
            }
        }

        /// <summary>
        /// Ajouter un produit si celui ci n'exite pas encore
        /// </summary>
        /// <param name="product"></param>
        public static void addProduct(Product product)
        {
            try
            {
                if (product !=null)
                {
                    if (Products != null)
                    {
                        if (Products.Products != null)
                        {
                            // Entries are keyed by product name. A name that is already present is
                            // skipped and the stored Product object is kept. If the inner
                            // dictionary is null, nothing is added and no error is logged.
                            if (!Products.Products.ContainsKey(product.Name))
                                Products.Products.Add(product.Name, product);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(ProductManager), e);
            }
        }

        /// <summary>
        /// Supprimer un produit du fichier
        /// </summary>
        /// <param name="product"></param>
        public static void removeProduct(Product product)
        {
            try
            {
                if (product != null)
                {
                    if (Products != null)
                    {
                        if (Products.Products != null)
                        {
                            // Matching is by name only, so any Product with the same name removes
                            // the stored entry. The change is written to disk only when
                            // saveProducts is called.
                            if (Products.Products.ContainsKey(product.Name))
                                Products.Products.Remove(product.Name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(ProductManager), e);
            }
        }

        /// <summary>
        /// Créer un produit maitre à partir de la dll LicenceManager.dll
        /// </summary>
        private static void createMasterProduct()
        {
            try
            {
                if (Products == null)
                    Products = new ProductList();

                // The master entry is added before the save so that a newly created file always
                // holds it.
                addProduct(new Product(LicenceManager.ProductName));
                saveProducts();
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(ProductManager), e);
            }
        }

        /// <summary>
        /// Synchroniser les plugins avec les produits
        /// </summary>
        public static void synchronizeProductsWithPlugins()
        {
            try
            {
                // Example: with non-free plugins A and B, and a file already holding the master
                // product and A, only B is added before the whole list is rewritten. Entries for
                // plugins that are no longer loaded stay, because this method removes nothing.
                addProduct(new Product(LicenceManager.ProductName));

                foreach (var p in PluginManager.PluginsNotFree.Values)
                {
                    addProduct(new Product(p.Name));
                }

                saveProducts();

                LogFileManager.Info("Synchronize Products With Plugins --> OK", typeof(ProductManager));
            }
            catch (Exception e)
            {
                LogFileManager.Error("Fail while Synchroning Products With Plugins", typeof(ProductManager), e);
            }
        }
    }
}
