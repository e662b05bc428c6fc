-- Stand-in for the part of the Oracle data dictionary that SQLGeneration queries, made from
-- PostgreSQL's catalogs. As in Oracle, names are upper case, OWNER is the owning login (what USER
-- returns), and these views belong to SYS. Loaded by stubs/start-postgres.sh into each database.
DO $$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'SYS') THEN
        CREATE ROLE "SYS" NOLOGIN;
    END IF;
END $$;

CREATE OR REPLACE VIEW all_tables (owner, table_name) AS
    SELECT pg_get_userbyid(c.relowner)::text, upper(c.relname)
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE c.relkind IN ('r', 'p') AND n.nspname NOT IN ('pg_catalog', 'information_schema')
      AND n.nspname NOT LIKE 'pg_toast%';

CREATE OR REPLACE VIEW all_views (owner, view_name) AS
    SELECT pg_get_userbyid(c.relowner)::text, upper(c.relname)
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE c.relkind IN ('v', 'm') AND n.nspname NOT IN ('pg_catalog', 'information_schema');

CREATE OR REPLACE VIEW all_tab_columns (owner, table_name, column_name, nullable, data_type, data_length) AS
    SELECT pg_get_userbyid(c.relowner)::text, upper(c.relname), upper(a.attname),
        CASE WHEN a.attnotnull THEN 'N' ELSE 'Y' END,
        upper(format_type(a.atttypid, NULL)),
        CASE WHEN a.atttypid = 'numeric'::regtype THEN 22 WHEN a.attlen > 0 THEN a.attlen::int WHEN a.atttypmod > 4 THEN a.atttypmod - 4 ELSE 0 END
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
        JOIN pg_attribute a ON a.attrelid = c.oid AND a.attnum > 0 AND NOT a.attisdropped
    WHERE c.relkind IN ('r', 'p', 'v', 'm', 'f') AND n.nspname NOT IN ('pg_catalog', 'information_schema')
    ORDER BY c.relname, a.attnum;

CREATE OR REPLACE VIEW user_tab_columns (table_name, column_name, nullable, data_type, data_length) AS
    SELECT table_name, column_name, nullable, data_type, data_length
    FROM all_tab_columns WHERE owner = current_user;

ALTER VIEW all_tables OWNER TO "SYS";
ALTER VIEW all_views OWNER TO "SYS";
ALTER VIEW all_tab_columns OWNER TO "SYS";
ALTER VIEW user_tab_columns OWNER TO "SYS";
GRANT SELECT ON all_tables, all_views, all_tab_columns, user_tab_columns TO PUBLIC;
